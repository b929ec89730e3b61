/*
 * Builds the folder paths where bundles are stored under Application.persistentDataPath. Each
 * folder getter passes its path through EnsurePath, so merely reading a path creates the folder on
 * disk if needed, and every subfolder getter also creates the root first.
 */
using System.IO;

using UnityEngine;

namespace TORVILOR
{
    /// <summary>
    /// 此类为用来定位资源包真正存在路径
    /// </summary>
    public class AssetsBundlePathSetting
    {
        /// <summary>
        /// 资源路径
        /// </summary>
        public static string AssetsBundleRootPath
        {
            get
            {
                // Checked on every read, not once, so a folder deleted at runtime is re-created on
                // the next access.
                return EnsurePath(Application.persistentDataPath + "/AssetsBundle");
            }
        }
        public static string ConfigDataFilePath
        {
            get
            {
                // A file path, so it is not passed through EnsurePath; only its parent root folder
                // gets created.
                return AssetsBundlePathSetting.AssetsBundleRootPath + "/ConfigData.assetbundle";
            }
        }
        /// <summary>
        /// 模型资源目录
        /// </summary>
        public static string ModelPath
        {
            get
            {
                return EnsurePath(AssetsBundlePathSetting.AssetsBundleRootPath + "/Model");
            }
        }
        /// <summary>
        /// 场景资源目录
        /// </summary>
        public static string ScenePath
        {
            get
            {
                return EnsurePath(AssetsBundlePathSetting.AssetsBundleRootPath + "/Scene");
            }
        }
        /// <summary>
        /// UI特效资源目录
        /// </summary>
        public static string UIPath
        {
            get
            {
                return EnsurePath(AssetsBundlePathSetting.AssetsBundleRootPath + "/UI");
            }
        }

        /// <summary>
        /// 确保目录存在
        /// </summary>
        public static string EnsurePath(string path)
        {
            if (!Directory.Exists(path))
            {
                // CreateDirectory also creates any missing parent folders.
                Directory.CreateDirectory(path);
            }
            return path;
        }

        public static void EnsureAllPath()
        {
            // The values are discarded; the getters are read only for their side effect of
            // creating the three folders and the root.
            string path;
            path = ModelPath;
            path = UIPath;
            path = ScenePath;
        }
    }
}
