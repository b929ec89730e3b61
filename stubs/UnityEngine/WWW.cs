// Stand-in for UnityEngine.WWW and AssetBundle. WWW really downloads (http/https through HttpClient, file:// and
// paths from disk) on a background task; an AssetBundle holds its file, whose assets are engine assets and so
// are not read here (LoadAsset finds none).
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient sClient = new HttpClient();
        private readonly Task mTask;
        private byte[] mBytes;
        private string mError;

        public string url { get; private set; }

        public WWW(string url)
        {
            this.url = url;
            mTask = Task.Run(() => Download(url));
        }

        private async Task Download(string address)
        {
            try
            {
                if (address.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || address.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    using (HttpResponseMessage response = await sClient.GetAsync(address))
                    {
                        if (!response.IsSuccessStatusCode)
                        {
                            mError = (int)response.StatusCode + " " + response.ReasonPhrase;
                            return;
                        }
                        mBytes = await response.Content.ReadAsByteArrayAsync();
                    }
                }
                else
                {
                    string path = address.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(address).LocalPath : address;
                    mBytes = File.ReadAllBytes(path);
                }
            }
            catch (Exception e)
            {
                mError = e.Message;
            }
        }

        public bool isDone { get { return mTask.IsCompleted; } }
        /// <summary>
        /// Progress jumps from 0 to 1 only when the task completes, unlike Unity, which reports the
        /// fraction downloaded so far.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public string error { get { return isDone ? mError : null; } }
        public byte[] bytes { get { return isDone && mBytes != null ? mBytes : new byte[0]; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

        public override bool keepWaiting { get { return !isDone; } }

        /// <summary>
        /// Dispose does nothing here and the background task keeps running, unlike Unity, where
        /// Dispose aborts the download and releases it.
        /// </summary>
        public void Dispose() { }
    }

    public sealed class AssetBundle : Object
    {
        private byte[] mData;

        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path)) return null;
            AssetBundle bundle = new AssetBundle();
            bundle.name = Path.GetFileName(path);
            bundle.mData = File.ReadAllBytes(path);
            return bundle;
        }

        public Object LoadAsset(string name, Type type) { return null; }

        public void Unload(bool unloadAllLoadedObjects)
        {
            mData = null;
            mDestroyed = true;
        }
    }
}
