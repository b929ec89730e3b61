/*
 * Loads Unity AssetBundles from per-type folders under the persistent data path and caches each
 * loaded bundle by type and name, through a hidden singleton component created on first use.
 * Public static methods forward to private instance methods; Awake builds one cache dictionary per
 * bundle type and attaches an AssetsBundleUpdater to the same object, which the update methods
 * rely on. Every clear, update or forced replace first unloads all cached bundles and destroys the
 * atlas instances. Models are instantiated anew on each call, while each UI atlas is instantiated
 * once, kept across scene loads and reused by name.
 */
using TORVILOR;
using LitJson;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace TORVILOR
{
    /// <summary>
    /// 资源包管理
    /// </summary>
    public sealed class AssetsBundleManager : MonoBehaviour
    {
        /// <summary>
        /// Values are used as dictionary indices 0 to Quantity-1 in Awake, so Quantity must stay
        /// last. A new type also needs a case in LoadBundle, or its path stays empty, the file
        /// check fails and loading returns null.
        /// </summary>
        public enum AssetBundleType
        {
            Model,
            Scene,
            UI,
            Quantity,   //数量枚举值
        }
        /// <summary>
        /// Set lazily by Instance and reset in OnDestroy.
        /// </summary>
        private static AssetsBundleManager sInstance = null;
        private AssetsBundleUpdater mAssetsBundleUpdater;

        // 存储类型为：<预制体名字，AssetBundle实例>
        private Dictionary<AssetBundleType, Dictionary<string, AssetBundle>> mAssetBundles = new Dictionary<AssetBundleType, Dictionary<string, AssetBundle>>();

        /// <summary>
        /// Atlas instances keyed by atlas name, which is also the bundle name and the asset name
        /// inside that bundle.
        /// </summary>
        private Dictionary<string, UIAtlas> mAtlasDic = new Dictionary<string, UIAtlas>();

        private AssetsBundleManager() { }

        /// <summary>
        /// 由于MonoBehaviour在构建之后不能使用构造函数创建对象，而是用它的函数AddComponent，
        /// 这里是实例化函数，供外部调用该类的对象，因为该脚本（对象）只允许存在一个，可以
        /// 使用单例模式，这里说的实例化是实例化的Instance对象，而不是实例化该类
        /// </summary>
        private static AssetsBundleManager Instance
        {
            get
            {
                if (sInstance == null)
                {
                    // AddComponent runs Awake at once, so the updater and the per-type
                    // dictionaries exist before Instance returns.
                    sInstance = new GameObject().AddComponent<AssetsBundleManager>();
                }
                return sInstance;
            }
        }

        static public void ClearCache()
        {
            Instance._ClearCache();
        }

        /// <summary>
        /// 外部用来卸载所有资源的接口
        /// </summary>
        static public void UnloadAllBundles()
        {
            Instance.UnloadBundles();
        }

        static public void UpdateBundleFromStreamingAssets(EventAssetsBundleDownload processCallback, 
            EventAssetsBundlePredownload predownloadCallback, 
            EventAssetsBundleUpdateFinish onFinishCallback)
        {
            Instance._UpdateBundleFromStreamingAssets(processCallback, predownloadCallback, onFinishCallback);
        }

        static public void UpdateBundleFromWebService(EventAssetsBundleDownload processCallback,
            EventAssetsBundlePredownload predownloadCallback, 
            EventAssetsBundleUpdateFinish onFinishCallback, 
            EventAssetsBundleDownloadProgress onDownloadProgressCallback,
            string ipAddress = "127.0.0.1")
        {
            Instance._UpdateBundleFromWebService(processCallback, predownloadCallback, ipAddress, onFinishCallback, onDownloadProgressCallback);
        }

        static public void ForceReplaceBundleFromStreamingAssets()
        {
            Instance._ForceReplaceBundleFromStreamingAssets();
        }

        static public bool LoadScene(string sceneBundleName)
        {
            return Instance._LoadScene(sceneBundleName);
        }

        static public GameObject LoadModel(string modelBundleName, string objectName)
        {
            return Instance._LoadModel(modelBundleName, objectName);
        }

        static public UIAtlas LoadUIAtlas(string atlasName)
        {
            return Instance._LoadUIAtlas(atlasName);
        }

        /////////////////////////////////////////////////////////////////////

        private void _ClearCache()
        {
            UnloadBundles();

            // Reading AssetsBundleRootPath re-creates the folder if it is missing, so the
            // recursive delete always finds a directory to remove.
            Directory.Delete(AssetsBundlePathSetting.AssetsBundleRootPath, true);
        }

        private void _UpdateBundleFromStreamingAssets(EventAssetsBundleDownload processCallback, EventAssetsBundlePredownload predownloadCallback, EventAssetsBundleUpdateFinish onFinishCallback)
        {
            // Cached bundles are unloaded first, so none stays open on files the updater may
            // change.
            UnloadBundles();

            mAssetsBundleUpdater.UpdateBundleFromStreamingAssets(processCallback, predownloadCallback, onFinishCallback);
        }

        private void _UpdateBundleFromWebService(EventAssetsBundleDownload processCallback, EventAssetsBundlePredownload predownloadCallback, string ipAddress, EventAssetsBundleUpdateFinish onFinishCallback, EventAssetsBundleDownloadProgress onDownloadProgressCallback)
        {
            UnloadBundles();

            // The IP address is passed first here, unlike in the static wrapper's parameter order.
            mAssetsBundleUpdater.UpdateBundleFromWebService(ipAddress, processCallback, predownloadCallback, onFinishCallback, onDownloadProgressCallback);
        }

        private void _ForceReplaceBundleFromStreamingAssets()
        {
            UnloadBundles();

            mAssetsBundleUpdater.ForceReplaceBundleFromStreamingAssets();
        }

        private bool _LoadScene(string bundleName)
        {
            // Only loads and caches the scene bundle; true means the bundle file existed and
            // loaded, not that a scene was opened.
            return LoadBundle(AssetBundleType.Scene, bundleName) != null;
        }

        private GameObject _LoadModel(string bundleName, string objectName)
        {
            AssetBundle assetBundle = LoadBundle(AssetBundleType.Model, bundleName);

            if (assetBundle != null)
            {
                // Returns null if the bundle is missing or holds no GameObject with this name; on
                // success each call returns a new instance owned by the caller.
                Object obj = assetBundle.LoadAsset(objectName, typeof(GameObject));
                if (obj != null)
                    return (GameObject)Instantiate(obj);
            }
            return null;
        }

        private UIAtlas _LoadUIAtlas(string atlasName)
        {
            // A cached atlas is returned without touching its bundle again.
            if(mAtlasDic.ContainsKey(atlasName))
            {
                return mAtlasDic[atlasName];
            }

            AssetBundle ab = LoadBundle(AssetBundleType.UI, atlasName);

            if(ab)
            {
                // The asset shares the bundle's name, e.g. atlas "Common" is read as asset
                // "Common" from UIPath/Common.assetbundle.
                Object obj = ab.LoadAsset(atlasName, typeof(GameObject));
                if (obj != null)
                {
                    GameObject go = (GameObject)Instantiate(obj);
                    if(go)
                    {
                        // The atlas survives scene changes and is only destroyed by UnloadBundles.
                        DontDestroyOnLoad(go);
                        // Whatever GetComponent returns is cached, and later calls return that
                        // same value.
                        mAtlasDic.Add(atlasName, go.GetComponent<UIAtlas>());
                        return mAtlasDic[atlasName];
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 包卸载代码
        /// </summary>
        private void UnloadBundles()
        {
            foreach (var dictionary in mAssetBundles)
            {
                foreach (var bundle in dictionary.Value)
                {
                    // Unload(true) also unloads the assets already loaded from the bundle.
                    bundle.Value.Unload(true);
                }
                    
                // Only the inner dictionaries are cleared; the per-type keys created in Awake
                // remain, which LoadBundle's indexer needs.
                dictionary.Value.Clear();
            }

            foreach(var atlas in mAtlasDic)
            {
                Destroy(atlas.Value.gameObject);
            }

            mAtlasDic.Clear();
        }

        /// <summary>
        /// 使用给出的目录，加载相应类型的资源包
        /// </summary>
        /// <param name="type">类型为枚举AssetBundleType</param>
        private AssetBundle LoadBundle(AssetBundleType type, string bundleName)
        {
            // The indexer throws for a type with no entry, such as Quantity, since Awake never
            // adds one for it.
            Dictionary<string, AssetBundle> dictionary = mAssetBundles[type];
            if (dictionary.ContainsKey(bundleName))
                return dictionary[bundleName];

            // Each path getter also creates its folder if missing, e.g. Model with "hero" gives
            // ModelPath + "/hero.assetbundle".
            string filePath = string.Empty;
            switch (type)
            {
                case AssetBundleType.Scene:
                    filePath = AssetsBundlePathSetting.ScenePath + "/" + bundleName + ".assetbundle";
                    break;
                case AssetBundleType.UI:
                    filePath = AssetsBundlePathSetting.UIPath + "/" + bundleName + ".assetbundle";
                    break;
                case AssetBundleType.Model:
                    filePath = AssetsBundlePathSetting.ModelPath + "/" + bundleName + ".assetbundle";
                    break;
            }
            
            // A missing file or failed load returns null and caches nothing, so a later call tries
            // again.
            if (File.Exists(filePath))
            {
                AssetBundle assetBundle = AssetBundle.LoadFromFile(filePath);
                if (assetBundle)
                {
                    dictionary.Add(bundleName, assetBundle);
                    return assetBundle;
                }
            }
            
            return null;
        }

        private void Awake()
        {
            gameObject.name = "_Assets_Bundle_Manager";
            // Hidden from the hierarchy and kept across scene loads, so one manager lives for the
            // whole session.
            gameObject.hideFlags = HideFlags.HideInHierarchy;
            mAssetsBundleUpdater = gameObject.AddComponent<AssetsBundleUpdater>(); // 首先添加这个脚本，它是资源更新
            DontDestroyOnLoad(gameObject);
            // With Quantity at 3 this adds empty dictionaries for Model, Scene and UI.
            for (int i = 0; i < (int)AssetBundleType.Quantity; ++i)
            {
                mAssetBundles.Add((AssetBundleType)i, new Dictionary<string, AssetBundle>());
            }
        }

        private void OnDestroy()
        {
            // Clearing the field lets the next Instance access build a new manager.
            sInstance = null;
        }
    }
}
