using System.IO;
using UnityEngine;
using UnityEngine.Networking;

namespace Bim
{
    /// <summary>
    /// The program's assets: one bundle fetched from the asset host into the local cache, loaded
    /// at start-up, and asked first for every asset path ("Prefabs/UiText", "Sprits/箭头下"...).
    /// Whatever the bundle does not hold, or everything when there is no bundle, comes from
    /// Resources.
    /// </summary>
    public static class AssetLoader
    {
        public const string BUNDLE_NAME = "assets.bundle";

        private static AssetBundle bundle;

        public static string BundlePath
        {
            get { return Application.persistentDataPath + "/" + BUNDLE_NAME; }
        }

        /// <summary>
        /// GET {HTTP_ASSET_URL}assets.bundle into the cache. The file is written beside the cache
        /// and replaces it only when the download succeeds, so a failed download keeps the last
        /// good bundle.
        /// </summary>
        public static AssetRequest Download()
        {
            string path = BundlePath;
            string temp = path + ".download";
            UnityWebRequest www;
            try
            {
                www = UnityWebRequest.Get(CommonUtils.HTTP_ASSET_URL + BUNDLE_NAME);
                www.downloadHandler = new DownloadHandlerFile(temp);
            }
            catch (System.Exception e)
            {
                Debug.Log("资源下载失败: " + e.Message);
                return new AssetRequest(null, null);
            }
            AsyncOperation operation = www.SendWebRequest();
            return new AssetRequest(operation, () =>
            {
                bool failed = www.isNetworkError || www.isHttpError;
                if (failed)
                    Debug.Log("资源下载失败: " + www.error);
                www.Dispose();
                if (failed)
                {
                    if (File.Exists(temp))
                        File.Delete(temp);
                }
                else if (File.Exists(temp))
                {
                    File.Move(temp, path, true);
                }
            });
        }

        /// <summary>
        /// Loads the cached bundle. With no cached bundle, or one that does not load, the assets
        /// come from Resources.
        /// </summary>
        public static AssetRequest Init()
        {
            string path = BundlePath;
            if (bundle != null)
                return new AssetRequest(null, null);
            if (!File.Exists(path))
            {
                Debug.Log("资源包不存在, 使用内置资源: " + path);
                return new AssetRequest(null, null);
            }
            AssetBundleCreateRequest request = AssetBundle.LoadFromFileAsync(path);
            return new AssetRequest(request, () =>
            {
                bundle = request.assetBundle;
                if (bundle == null)
                    Debug.Log("资源包加载失败, 使用内置资源: " + path);
            });
        }

        public static Object Load(string path)
        {
            if (bundle != null && bundle.Contains(path))
            {
                Object asset = bundle.LoadAsset(path);
                if (asset != null)
                    return asset;
            }
            return Resources.Load(path);
        }

        public static T Load<T>(string path) where T : Object
        {
            if (bundle != null && bundle.Contains(path))
            {
                T asset = bundle.LoadAsset<T>(path);
                if (asset != null)
                    return asset;
            }
            return Resources.Load<T>(path);
        }
    }
}
