// Stand-in for UnityEngine.Resources. Prefabs and other engine assets are not here, so Load gives null for them,
// as Unity does for a path with no asset. Art is a blank placeholder: a texture is 64 x 64 opaque white, a sound
// clip is one silent second; the same path gives the same placeholder each time, as an asset would.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> sPlaceholders = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset;
            string key = systemTypeInstance.Name + ":" + path;
            if (sPlaceholders.TryGetValue(key, out asset)) return asset;
            if (systemTypeInstance.IsAssignableFrom(typeof(Texture2D)) && systemTypeInstance != typeof(Object))
            {
                Texture2D texture = new Texture2D(64, 64);
                Color[] pixels = new Color[64 * 64];
                for (int i = 0; i < pixels.Length; i++) pixels[i] = Color.white;
                texture.SetPixels(pixels);
                texture.Apply();
                asset = texture;
            }
            else if (systemTypeInstance == typeof(AudioClip))
            {
                asset = AudioClip.Create(path, 44100, 1, 44100, false);
            }
            else
            {
                return null;
            }
            asset.name = path.Substring(path.LastIndexOf('/') + 1);
            sPlaceholders[key] = asset;
            return asset;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation { isDone = true };
        }
    }
}
