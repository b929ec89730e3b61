/*
 * Keeps a persistent-data copy of asset bundles in step with a JSON manifest, read either from
 * StreamingAssets or from a web address. A public update method stores the callbacks, sets
 * mIsUpdating and queues the first state of mFsm, which Unity's Update then ticks every frame. The
 * manifest state diffs the manifest against files on disk into mFileArray. Each bundle state
 * copies or downloads mFileArray[mFileIndex] and decompresses it if it is LZMA, then an Over state
 * advances mFileIndex and either loops or finishes. mFsm is built in Awake, so Awake must have run
 * before either update method is called.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TORVILOR
{
    public class AssetsBundleUpdater : MonoBehaviour
    {
        /// <summary>
        /// One entry of the work list: key is the manifest path, used relative to both the source
        /// root and persistent data; filePath is the absolute persistent path; size is the
        /// manifest's size value.
        /// </summary>
        public class DownloadFile
        {
            public string key;
            public string filePath;
            public long   size;

            public DownloadFile(string _key, string _filePath, long _size)
            {
                key = _key;
                size = _size;
                filePath = _filePath;
            }
        }

        /// <summary>
        /// Each value is registered in mFsm under its ToString() text. None has no handler, so
        /// setting it ends the chain of states.
        /// </summary>
        public enum UpdaterState
        {
            None,

            DownloadStreamingAssetsManifest,
            DownloadStreamingAssetsBundle,
            DownloadStreamingAssetsBundleOver,

            DownloadWebServiceManifest,
            DownloadWebServiceBundle,
            DownloadWebServiceBundleOver,
        }

        protected LiteSM mFsm = null;

        protected string mWebServiceAddress = string.Empty;
        /// <summary>
        /// Set while an update runs, and both public update methods ignore calls while it is true.
        /// Each finishing path clears it before onAssetsUpdateFinish is called, so a finish
        /// callback may start a new update.
        /// </summary>
        protected bool mIsUpdating = false;
        /// <summary>
        /// Index into mFileArray of the file being processed. It is reset to 0 after the
        /// predownload callback and advanced only by the Over states.
        /// </summary>
        protected int mFileIndex = 0;
        /// <summary>
        /// Holds the files that differ from the manifest, and is null when nothing differs. It is
        /// passed by ref to the callbacks, so they can replace it.
        /// </summary>
        protected DownloadFile[] mFileArray = null;
        protected AssetsBundleManifest mSourceManifest = new AssetsBundleManifest();


        protected EventAssetsBundleDownload onAssetsDownload;
        protected EventAssetsBundleDownloadProgress onAssetsDownloadProgress;
        protected EventAssetsBundleUpdateFinish onAssetsUpdateFinish;
        protected EventAssetsBundlePredownload onAssetsPredownload;

        /// <summary>
        /// Only states with handlers are registered. The web bundle state also gets
        /// OnDownloadWebServiceBundleUpdate in the slot after its enter handler, which is what lets
        /// it report progress.
        /// </summary>
        protected void InitFSM()
        {
            mFsm = new LiteSM();

            mFsm.Add(UpdaterState.DownloadStreamingAssetsManifest.ToString(), OnDownloadStreamingAssetsManifestEnter, null, null);
            mFsm.Add(UpdaterState.DownloadStreamingAssetsBundle.ToString(), OnDownloadStreamingAssetsBundleEnter, null, null);
            mFsm.Add(UpdaterState.DownloadStreamingAssetsBundleOver.ToString(), OnDownloadStreamingAssetsBundleOverEnter, null, null);


            mFsm.Add(UpdaterState.DownloadWebServiceManifest.ToString(), OnDownloadWebServiceManifestEnter, null, null);
            mFsm.Add(UpdaterState.DownloadWebServiceBundle.ToString(), OnDownloadWebServiceBundleEnter, OnDownloadWebServiceBundleUpdate, null);
            mFsm.Add(UpdaterState.DownloadWebServiceBundleOver.ToString(), OnDownloadWebServiceBundleOverEnter, null, null);
        }

        protected byte[] ReadAllBytesFromStreamingAssets(string relativePath)
        {
            string srcPath = Path.Combine(Application.streamingAssetsPath, relativePath);
            // When streamingAssetsPath is a URL (it contains "://"), File APIs cannot read it, so
            // the bytes are fetched through WWW instead.
            if(srcPath.Contains("://"))
            {
                WWW www = new WWW(srcPath);
                float ct = Time.realtimeSinceStartup;
                // Polls the request without yielding, so the calling frame blocks until the
                // request completes. If more than 5 seconds of real time pass first, null is
                // returned.
                while(!www.isDone)
                {
                    if(Time.realtimeSinceStartup - ct > 5)
                    {
                        return null;
                    }
                }
                return www.bytes;
            }
            return File.ReadAllBytes(srcPath);
        }

        /// <summary>
        /// Returns false only when the source could not be read. Otherwise the destination file is
        /// created or overwritten with the bytes.
        /// </summary>
        protected bool CopyStreamingAssetsToPersistent(string srcInStreamingAssets, string destInPersistent)
        {
            byte[] bytes = ReadAllBytesFromStreamingAssets(srcInStreamingAssets);
            if(bytes != null)
            {
                string destPath = Path.Combine(Application.persistentDataPath, destInPersistent);
                FileStream fs = File.Create(destPath);
                fs.Write(bytes, 0, bytes.Length);
                fs.Flush();
                fs.Close();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Lists each manifest entry whose persistent copy is missing or whose MD5 differs from the
        /// manifest hash. For example, with entries a, b and c, where a matches, b differs and c is
        /// missing, the result holds b and c. A manifest that fully matches yields null, which
        /// callers treat as already up to date.
        /// </summary>
        protected DownloadFile[] CompareDiff(AssetsBundleManifest manifest)
        {
            List<DownloadFile> list = new List<DownloadFile>(8);

            var itr = manifest.ResHashValues.GetEnumerator();
            while(itr.MoveNext())
            {
                string path = Path.Combine(Application.persistentDataPath, itr.Current.Key);
                if(File.Exists(path))
                {
                    if(itr.Current.Value.hash != CryptUtils.Md5FromFile(path))
                    {
                        list.Add(new DownloadFile(itr.Current.Key, path, itr.Current.Value.size));
                    }
                }
                else
                {
                    list.Add(new DownloadFile(itr.Current.Key, path, itr.Current.Value.size));
                }
            }

            return list.Count > 0 ? list.ToArray() : null;
        }

        /// <summary>
        /// Decompresses into a sibling "_temp_uncompress" file, then deletes the original and moves
        /// the temp file into its place, so the path stays the same. Files not recognised as LZMA
        /// are left as they are.
        /// </summary>
        protected void DecompressFile(string filePath)
        {
            if(CryptUtils.IsLZMACompressFile(filePath))
            {
                CryptUtils.DecompressFileLZMA(filePath, filePath + "_temp_uncompress");
                File.Delete(filePath);
                File.Move(filePath + "_temp_uncompress", filePath);
            }
        }

        /// <summary>
        /// Does the same replacement as DecompressFile, but runs onFinished after the asynchronous
        /// decompression completes, or at once when there is nothing to decompress. Callers can
        /// therefore always chain their next step on onFinished.
        /// </summary>
        protected void DecompressFileAsyn(string filePath, ED_Void onFinished)
        {
            if (CryptUtils.IsLZMACompressFile(filePath))
            {
                CryptUtils.DecompressFileLZMAAsyn(filePath, filePath + "_temp_uncompress", string.Empty, delegate (string key) {
                    File.Delete(filePath);
                    File.Move(filePath + "_temp_uncompress", filePath);
                    if (onFinished != null)
                    {
                        onFinished();
                    }
                });
            }
            else
            {
                if (onFinished != null)
                {
                    onFinished();
                }
            }
        }

        /// <summary>
        /// No progress callback is taken here, because files are copied in one step rather than
        /// downloaded over several frames.
        /// </summary>
        public void UpdateBundleFromStreamingAssets
        (
            EventAssetsBundleDownload downloadCallback,
            EventAssetsBundlePredownload predownloadCallback, 
            EventAssetsBundleUpdateFinish finishCallback
        )
        {
            if (!mIsUpdating)
            {
                AssetsBundlePathSetting.EnsureAllPath();
                mIsUpdating                 = true;
                onAssetsUpdateFinish        = finishCallback;
                onAssetsPredownload         = predownloadCallback;
                onAssetsDownload            = downloadCallback;
                mFsm.NextState              = UpdaterState.DownloadStreamingAssetsManifest.ToString();
            }
        }

        public void UpdateBundleFromWebService
        (
            string webServiceAddress,
            EventAssetsBundleDownload downloadCallback,
            EventAssetsBundlePredownload predownloadCallback, 
            EventAssetsBundleUpdateFinish finishCallback, 
            EventAssetsBundleDownloadProgress downloadProgressCallback
        )
        {
            if (!mIsUpdating)
            {
                AssetsBundlePathSetting.EnsureAllPath();
                mIsUpdating                 = true;
                onAssetsUpdateFinish        = finishCallback;
                onAssetsPredownload         = predownloadCallback;
                onAssetsDownload            = downloadCallback;
                onAssetsDownloadProgress    = downloadProgressCallback;

                //assets bundle address:
                mWebServiceAddress          = webServiceAddress;
                // Appends a slash when the address doesn't already end in '/' or '\', so keys can
                // be concatenated directly. For example, an address ending in "res" becomes
                // "res/", and "AssetsBundle/Manifest.json" is then appended to it.
                if(mWebServiceAddress[mWebServiceAddress.Length - 1] != '/' && 
                    mWebServiceAddress[mWebServiceAddress.Length - 1] != '\\')
                {
                    mWebServiceAddress      += "/";
                }

                mFsm.NextState              = UpdaterState.DownloadWebServiceManifest.ToString();
            }
        }

        /// <summary>
        /// Runs synchronously, outside the state machine and without any callbacks. It deletes the
        /// bundle root recursively, calls EnsureAllPath again, then copies and decompresses each
        /// entry listed in the StreamingAssets manifest.
        /// </summary>
        public void ForceReplaceBundleFromStreamingAssets()
        {
            Directory.Delete(AssetsBundlePathSetting.AssetsBundleRootPath, true);
            AssetsBundlePathSetting.EnsureAllPath();

            byte[] manifestbytes = ReadAllBytesFromStreamingAssets("AssetsBundle/Manifest.json");
            mSourceManifest.Serialize(Encoding.Default.GetString(manifestbytes));

            var itr = mSourceManifest.ResHashValues.GetEnumerator();
            while(itr.MoveNext())
            {
                CopyStreamingAssetsToPersistent(itr.Current.Key, itr.Current.Key);
                DecompressFile(Path.Combine(Application.persistentDataPath, itr.Current.Key));
            }
        }

        private void Awake()
        {
            InitFSM();
        }

        private void Update()
        {
            // Ticks mFsm once per frame with the frame time. It is the only place the state
            // machine is driven from.
            mFsm.Update(Time.deltaTime);
        }

        /// <summary>
        /// A missing or timed-out manifest ends the update with false. An empty diff ends it with
        /// true, and no files are touched.
        /// </summary>
        private void OnDownloadStreamingAssetsManifestEnter(LiteState state)
        {
            byte[] manifestbytes = ReadAllBytesFromStreamingAssets("AssetsBundle/Manifest.json");
            if (manifestbytes == null)
            {
                mIsUpdating = false;
                state.Performer.NextState   = UpdaterState.None.ToString();
                if (onAssetsUpdateFinish != null)
                {
                    onAssetsUpdateFinish(false);
                }
                return;
            }

            //据此找到索引文件：
            mSourceManifest.Serialize(Encoding.Default.GetString(manifestbytes));
            mFileArray = CompareDiff(mSourceManifest);

            if (mFileArray == null)
            {
                mIsUpdating = false;
                state.Performer.NextState   = UpdaterState.None.ToString();
                if (onAssetsUpdateFinish != null)
                {
                    onAssetsUpdateFinish(true);
                }
            }
            else
            {
                // The predownload callback sees the whole list before any file is copied and may
                // change it through the ref. mFileIndex is reset afterwards, so the loop starts at
                // the first entry of whatever array the callback leaves.
                if (onAssetsPredownload != null)
                {
                    onAssetsPredownload(ref mFileArray);
                }
                mFileIndex                  = 0;
                state.Performer.NextState   = UpdaterState.DownloadStreamingAssetsBundle.ToString();
            }
        }

        private void OnDownloadStreamingAssetsBundleEnter(LiteState state)
        {
            StartCoroutine(DownloadStreamingAssets());
        }

        /// <summary>
        /// All the copying happens before the single yield. The state machine moves on from the
        /// decompression callback, not from the end of this coroutine.
        /// </summary>
        IEnumerator DownloadStreamingAssets()
        {
            string path = mFileArray[mFileIndex].filePath;
            if (File.Exists(path))
            {
                File.Delete(path);
            }

            if (onAssetsDownload != null)
            {
                onAssetsDownload(mFileIndex, ref mFileArray, BundleUpdateState.begin);
            }
            // For each file the download callback receives begin, unzip and end. If the copy fails
            // it receives begin and then end with an error message, and the update still goes on
            // to the next file instead of stopping.
            if (CopyStreamingAssetsToPersistent(mFileArray[mFileIndex].key, mFileArray[mFileIndex].key))
            {
                if (onAssetsDownload != null)
                {
                    onAssetsDownload(mFileIndex, ref mFileArray, BundleUpdateState.unzip);
                }
                DecompressFileAsyn(path, delegate ()
                {
                    if (onAssetsDownload != null)
                    {
                        onAssetsDownload(mFileIndex, ref mFileArray, BundleUpdateState.end);
                    }
                    mFsm.NextState = UpdaterState.DownloadStreamingAssetsBundleOver.ToString();
                });
            }
            else
            {
                if (onAssetsDownload != null)
                {
                    onAssetsDownload(mFileIndex, ref mFileArray, BundleUpdateState.end, "拷贝StreamingAssets中的" + mFileArray[mFileIndex].key + "错误!");
                }
                mFsm.NextState = UpdaterState.DownloadStreamingAssetsBundleOver.ToString();
            }
            yield return new WaitForFixedUpdate();
        }

        private void OnDownloadStreamingAssetsBundleOverEnter(LiteState state)
        {
            // Advances to the next file. For example, with 3 files, indexes 0, 1 and 2 are
            // processed; the third pass through here makes mFileIndex 3, which ends the update
            // with true.
            mFileIndex++;
            if (mFileIndex >= mFileArray.Length)
            {
                mIsUpdating = false;
                state.Performer.NextState = UpdaterState.None.ToString();
                if (onAssetsUpdateFinish != null)
                {
                    onAssetsUpdateFinish(true);
                }
            }
            else
            {
                state.Performer.NextState = UpdaterState.DownloadStreamingAssetsBundle.ToString();
            }
        }

        private void OnDownloadWebServiceManifestEnter(LiteState state)
        {
            StartCoroutine(DownloadManifestFromWebService());
        }

        /// <summary>
        /// Unlike the StreamingAssets path, this yields until the request finishes, so frames keep
        /// running during the download. Any request error ends the whole update with false.
        /// </summary>
        IEnumerator DownloadManifestFromWebService()
        {
            WWW www = new WWW(mWebServiceAddress + "AssetsBundle/Manifest.json");
            yield return www;

            if (www.error != null)
            {
                mFsm.NextState = UpdaterState.None.ToString();
                mIsUpdating = false;

                if (onAssetsUpdateFinish != null)
                {
                    onAssetsUpdateFinish(false);
                }
            }
            else
            {
                mSourceManifest.Serialize(Encoding.Default.GetString(www.bytes));
                mFileArray = CompareDiff(mSourceManifest);

                if (mFileArray == null)
                {
                    mIsUpdating = false;

                    mFsm.NextState = UpdaterState.None.ToString();
                    if (onAssetsUpdateFinish != null)
                    {
                        onAssetsUpdateFinish(true);
                    }
                }
                else
                {
                    if(onAssetsPredownload != null)
                    {
                        onAssetsPredownload(ref mFileArray);
                    }
                    mFileIndex = 0;
                    mFsm.NextState = UpdaterState.DownloadWebServiceBundle.ToString();
                }
            }
        }

        private void OnDownloadWebServiceBundleEnter(LiteState state)
        {
            StartCoroutine(DownloadBundleFromWebService());
        }

        private void OnDownloadWebServiceBundleUpdate(LiteState state)
        {
            // Reports the current request's progress while the web bundle state is active and the
            // request is still running.
            if (onAssetsDownloadProgress != null && !www.isDone)
            {
                onAssetsDownloadProgress(mFileIndex, ref mFileArray, www.progress);
            }
        }

        /// <summary>
        /// The request for the file now downloading, kept as a field so the progress handler can
        /// read it across frames.
        /// </summary>
        WWW www;
        /// <summary>
        /// A failed download stops the whole update: the state goes to None, the end event carries
        /// the error text, and finish is called with false. Files already written earlier stay in
        /// place.
        /// </summary>
        IEnumerator DownloadBundleFromWebService()
        {
            if (onAssetsDownload != null)
            {
                onAssetsDownload(mFileIndex, ref mFileArray, BundleUpdateState.begin);
            }
            www = new WWW(mWebServiceAddress + mFileArray[mFileIndex].key);
            yield return www;


            if (www.error != null)
            {
                mFsm.NextState = UpdaterState.None.ToString();
                mIsUpdating = false;

                if(onAssetsDownload != null)
                {
                    onAssetsDownload(mFileIndex, ref mFileArray, BundleUpdateState.end, www.error);
                }

                if (onAssetsUpdateFinish != null)
                {
                    onAssetsUpdateFinish(false);
                }
            }
            else
            {
                //将数据写入文件中
                string path = mFileArray[mFileIndex].filePath;
                // The downloaded bytes replace any existing file at filePath before decompression
                // starts.
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                FileStream fs = File.Create(path);
                fs.Write(www.bytes, 0, www.bytes.Length);
                fs.Flush();
                fs.Close();

                if (onAssetsDownload != null)
                {
                    onAssetsDownload(mFileIndex, ref mFileArray, BundleUpdateState.unzip);
                }
                // The Over state is requested only after decompression has finished, so the next
                // request never starts while this file is still being rewritten.
                DecompressFileAsyn(path, delegate ()
                {
                    if (onAssetsDownload != null)
                    {
                        onAssetsDownload(mFileIndex, ref mFileArray, BundleUpdateState.end);
                    }
                    mFsm.NextState = UpdaterState.DownloadWebServiceBundleOver.ToString();
                });
            }
        }

        private void OnDownloadWebServiceBundleOverEnter(LiteState state)
        {
            // Uses the same index step as the StreamingAssets Over state, looping back to
            // DownloadWebServiceBundle until every entry is done.
            mFileIndex++;
            if (mFileIndex >= mFileArray.Length)
            {
                mIsUpdating = false;
                state.Performer.NextState = UpdaterState.None.ToString();
                if (onAssetsUpdateFinish != null)
                {
                    onAssetsUpdateFinish(true);
                }
            }
            else
            {
                state.Performer.NextState = UpdaterState.DownloadWebServiceBundle.ToString();
            }
        }

    }
}
