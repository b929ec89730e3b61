/*
 * Holds each bundle's hash and size keyed by its path, writes them as a JSON array through string
 * concatenation and reads them back with LitJson.
 */
using System.Collections.Generic;

using UnityEngine;
using LitJson;

public class AssetsBundleManifest
{
    public class BundleInfo
    {
        public string hash;
        public long size;

        public BundleInfo(string _hash, long _size)
        {
            hash = _hash;
            size = _size;
        }
    }

    public Dictionary<string, BundleInfo> ResHashValues = new Dictionary<string, BundleInfo>();

    public string ToJson()
    {
        string strJson = "[";
        if (ResHashValues.Count > 0)
        {
            foreach (var kv in ResHashValues)
            {
                strJson += "{\"path\":\"" + kv.Key + "\",";
                // Size is written as a quoted string; Serialize reads it back with long.Parse.
                strJson += "\"size\":\"" + kv.Value.size + "\",";
                strJson += "\"hash\":\"" + kv.Value.hash + "\"},";
            }

            // Drops the trailing comma after the last object, e.g. "[{...},{...}," becomes
            // "[{...},{...}" before "]" is added; an empty map yields "[]".
            strJson = strJson.Remove(strJson.Length - 1, 1);
        }
        strJson += "]";
        return strJson;
    }

    public void Serialize(string json)
    {
        // Replaces all entries; a path repeated in the JSON makes Dictionary.Add throw.
        ResHashValues.Clear();

        JsonData data = JsonMapper.ToObject(json);
        for (int i = 0; i < data.Count; ++i)
        {
            ResHashValues.Add(data[i]["path"].ToString(), new BundleInfo(data[i]["hash"].ToString(), long.Parse(data[i]["size"].ToString())));
        }
    }
}
