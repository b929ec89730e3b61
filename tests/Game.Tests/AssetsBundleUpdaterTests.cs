/*
 * Runs the bundle updater against a temporary folder tree, first copying bundles from streaming
 * assets into the persistent folder, then updating one changed bundle from a local HTTP server.
 * The constructor points both Unity paths at the temporary folders through environment variables.
 * Dispose restores those variables and deletes the tree, so each test leaves no files or paths
 * behind. Packed files are written in the LZMA-alone layout, while the manifest lists each
 * bundle's unpacked size and MD5. This lets the test check that the updater unpacks packed files
 * and skips bundles whose content already matches.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using SharpCompress.Compressors.LZMA;
using TORVILOR;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests in one xUnit collection never run in parallel, which matters because the paths here are
/// process-wide environment variables.
/// </summary>
[Collection("World")]
public class AssetsBundleUpdaterTests : IDisposable
{
    const string UiBundle = "AssetsBundle/UI/menu.assetbundle";
    const string ModelBundle = "AssetsBundle/Model/kiki.assetbundle";

    readonly string mRoot = Path.Combine(Path.GetTempPath(), "bundles-" + Guid.NewGuid().ToString("N"));
    readonly string mStreaming, mPersistent, mServer;
    readonly string mOldStreaming, mOldPersistent;

    public AssetsBundleUpdaterTests()
    {
        FrameRunner.Reset();
        mStreaming = Path.Combine(mRoot, "streaming");
        mPersistent = Path.Combine(mRoot, "persistent");
        mServer = Path.Combine(mRoot, "server");
        mOldStreaming = Environment.GetEnvironmentVariable("UNITY_STREAMING_ASSETS_PATH");
        mOldPersistent = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
        Environment.SetEnvironmentVariable("UNITY_STREAMING_ASSETS_PATH", mStreaming);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", mPersistent);
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("UNITY_STREAMING_ASSETS_PATH", mOldStreaming);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", mOldPersistent);
        Directory.Delete(mRoot, true);
    }

    static string Md5(byte[] data)
    {
        // This is the lowercase hex MD5 of the unpacked bytes, matching the hash written into the
        // manifest.
        return Convert.ToHexString(MD5.HashData(data)).ToLowerInvariant();
    }

    static byte[] Lzma(byte[] data)
    {
        MemoryStream compressed = new MemoryStream();
        // Wraps the compressed stream. The encoder must be disposed before the stream is read so
        // that the end of the packed data is flushed.
        LzmaStream encoder = new LzmaStream(new LzmaEncoderProperties(), false, compressed);
        encoder.Write(data, 0, data.Length);
        encoder.Dispose();
        MemoryStream file = new MemoryStream();
        // Builds the LZMA-alone header: the encoder properties, then the unpacked length as 8
        // bytes, then the packed stream.
        file.Write(encoder.Properties);
        file.Write(BitConverter.GetBytes((long)data.Length));
        file.Write(compressed.ToArray());
        return file.ToArray();
    }

    // the manifest names each bundle with the hash and size of its content once unpacked
    static void WriteFolder(string folder, Dictionary<string, byte[]> files, Dictionary<string, byte[]> contents)
    {
        // Each entry gets a comma before it once the builder holds more than the opening bracket,
        // and the size is written as a JSON string.
        StringBuilder json = new StringBuilder("[");
        foreach (var kv in contents)
        {
            json.Append(json.Length > 1 ? "," : "").Append("{\"path\":\"" + kv.Key + "\",\"size\":\"" + kv.Value.Length + "\",\"hash\":\"" + Md5(kv.Value) + "\"}");
        }
        // The manifest is added to the caller's files dictionary, so it is written along with the
        // bundles.
        files["AssetsBundle/Manifest.json"] = Encoding.UTF8.GetBytes(json.Append("]").ToString());
        foreach (var kv in files)
        {
            string path = Path.Combine(folder, kv.Key);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, kv.Value);
        }
    }

    /// <summary>
    /// Steps frames until the condition holds, for at most 3000 frames. Each step sleeps 2 ms so
    /// that work off the frame loop, such as the server thread, gets real time.
    /// </summary>
    static void RunUntil(Func<bool> done)
    {
        for (int i = 0; i < 3000 && !done(); i++)
        {
            FrameRunner.Step();
            Thread.Sleep(2);
        }
        Assert.True(done());
    }

    [Fact]
    public void CopiesTheBundlesFromStreamingAssetsThenDownloadsAChangedOne()
    {
        byte[] menu = Encoding.UTF8.GetBytes("menu bundle v1");
        byte[] kiki = new byte[20000];
        // The 20000 bytes repeat a pattern every 13 bytes, so the packed file is much smaller than
        // its content.
        for (int i = 0; i < kiki.Length; i++) kiki[i] = (byte)(i % 13);
        Dictionary<string, byte[]> contents = new Dictionary<string, byte[]> { { UiBundle, menu }, { ModelBundle, kiki } };
        // The menu bundle is stored raw and the model bundle packed, while the manifest names both
        // by their unpacked content.
        WriteFolder(mStreaming, new Dictionary<string, byte[]> { { UiBundle, menu }, { ModelBundle, Lzma(kiki) } }, contents);

        AssetsBundleUpdater updater = new GameObject("updater").AddComponent<AssetsBundleUpdater>();
        List<string> steps = new List<string>();
        bool? finished = null;
        updater.UpdateBundleFromStreamingAssets(
            (int index, ref AssetsBundleUpdater.DownloadFile[] files, BundleUpdateState state, string error) => steps.Add(files[index].key + " " + state),
            (ref AssetsBundleUpdater.DownloadFile[] files) => steps.Add("files " + files.Length),
            ok => finished = ok);
        RunUntil(() => finished != null);

        Assert.True(finished);
        Assert.Equal(menu, File.ReadAllBytes(Path.Combine(mPersistent, UiBundle)));
        Assert.Equal(kiki, File.ReadAllBytes(Path.Combine(mPersistent, ModelBundle)));
        // The expected list shows each file passing through begin, unzip and end in manifest
        // order, and the raw menu bundle gets an unzip step too.
        Assert.Equal(new[] { "files 2", UiBundle + " begin", UiBundle + " unzip", UiBundle + " end",
            ModelBundle + " begin", ModelBundle + " unzip", ModelBundle + " end" }, steps);

        // the server has a new menu bundle, packed
        byte[] menu2 = Encoding.UTF8.GetBytes("menu bundle v2, with more buttons");
        // Only the menu bundle's content changes. The model entry keeps its old hash, so the
        // updater should not fetch it.
        contents[UiBundle] = menu2;
        WriteFolder(mServer, new Dictionary<string, byte[]> { { UiBundle, Lzma(menu2) } }, contents);

        int port;
        // Binding to port 0 lets the system pick a free port. The listener is stopped so the HTTP
        // server can take that port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        List<string> asked = new List<string>();
        using (HttpListener server = new HttpListener())
        {
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            Thread serving = new Thread(() =>
            {
                while (server.IsListening)
                {
                    HttpListenerContext context;
                    // GetContext throws once the listener stops, which ends this thread after
                    // server.Stop.
                    try { context = server.GetContext(); } catch (HttpListenerException) { return; } catch (ObjectDisposedException) { return; }
                    string path = context.Request.Url.AbsolutePath.TrimStart('/');
                    // The server thread and the test both touch asked, so the list is locked.
                    lock (asked) asked.Add(path);
                    byte[] body = File.ReadAllBytes(Path.Combine(mServer, path));
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
            // A background thread cannot keep the test process alive if it is still blocked in
            // GetContext.
            serving.IsBackground = true;
            serving.Start();

            steps.Clear();
            finished = null;
            updater.UpdateBundleFromWebService("http://127.0.0.1:" + port,
                (int index, ref AssetsBundleUpdater.DownloadFile[] files, BundleUpdateState state, string error) => steps.Add(files[index].key + " " + state + error),
                (ref AssetsBundleUpdater.DownloadFile[] files) => steps.Add("files " + files.Length),
                ok => finished = ok,
                (int index, ref AssetsBundleUpdater.DownloadFile[] files, float progress) => { });
            RunUntil(() => finished != null);
            server.Stop();
        }

        Assert.True(finished);
        // Only the manifest and the changed bundle are requested, which shows that the model
        // bundle was judged current by its hash.
        Assert.Equal(new[] { "AssetsBundle/Manifest.json", UiBundle }, asked);
        Assert.Equal(new[] { "files 1", UiBundle + " begin", UiBundle + " unzip", UiBundle + " end" }, steps);
        Assert.Equal(menu2, File.ReadAllBytes(Path.Combine(mPersistent, UiBundle)));
        Assert.Equal(kiki, File.ReadAllBytes(Path.Combine(mPersistent, ModelBundle)));
    }
}
