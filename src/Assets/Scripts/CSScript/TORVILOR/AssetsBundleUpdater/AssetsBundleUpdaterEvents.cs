namespace TORVILOR
{
    /// <summary>
    /// 一个资源包更新的阶段: 开始下载(拷贝), 解压, 结束
    /// </summary>
    public enum BundleUpdateState
    {
        begin,
        unzip,
        end,
    }

    /// <summary>
    /// 第index个资源包到了state阶段, error不为空时表示出错
    /// </summary>
    public delegate void EventAssetsBundleDownload(int index, ref AssetsBundleUpdater.DownloadFile[] files, BundleUpdateState state, string error = null);

    /// <summary>
    /// 第index个资源包的下载进度(0~1)
    /// </summary>
    public delegate void EventAssetsBundleDownloadProgress(int index, ref AssetsBundleUpdater.DownloadFile[] files, float progress);

    /// <summary>
    /// 下载前得到要更新的资源包列表, 可以修改
    /// </summary>
    public delegate void EventAssetsBundlePredownload(ref AssetsBundleUpdater.DownloadFile[] files);

    /// <summary>
    /// 更新结束, success为false表示失败
    /// </summary>
    public delegate void EventAssetsBundleUpdateFinish(bool success);
}
