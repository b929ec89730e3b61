/*
 * Puts sound, ad and in-app purchase calls behind template keys. Sound keys resolve through
 * SoundTemplate and play on WJSound2D. sPlaying remembers the source and clip for each key, so
 * later mutex checks and stops can tell whether that sound still owns its source. Banner and
 * interstitial calls first check IsAdsRemoved, which looks up the "NoAds" store item, and they
 * keep the last banner side and interstitial time in static fields. Purchase checks map store keys
 * to IAP ids through StoreTemplate, and buying "GetAll" counts as buying every item.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏的公共功能
/// 声音: 按 SoundTemplate 的 key 播放(随机名字, 延迟, 循环, 互斥), 通过 WJSound2D
/// 广告: 广告条位置和大小, UI 锚点为广告让位, 插屏广告
/// 内购: 是否购买了 (读商店记录的购买), 价格
/// </summary>
public static class Common
{
    public enum AdsPosition
    {
        Top,
        Bottom,
    }

    // 广告条的大小(dp)
    private static readonly Vector2 ADS_SIZE_DP = new Vector2(320f, 50f);
    // 插屏广告的最小间隔(秒), 地图页加倍
    private const float CHARTBOOST_INTERVAL = 60f;

    private static AdsPosition sAdsLastPos = AdsPosition.Top;
    private static float sLastChartboostTime = float.MinValue;

    // 按 key 记录正在播放的音效
    private class PlayingSound
    {
        public AudioSource source;
        public AudioClip clip;
    }
    private static Dictionary<string, PlayingSound> sPlaying = new Dictionary<string, PlayingSound>();

    #region 声音 ---------------------------------------------------------------

    /// <summary>
    /// 按 key 播放音效
    /// Name 里用':'分隔的多个名字随机放一个; MutexSoundID 中(','分隔)有在放的则不放;
    /// MutexAndStopSoundID 中在放的先停掉
    /// </summary>
    public static void PlaySoundEffect(string key)
    {
        SoundTemplate tem = SoundTemplate.Tem(key);
        if (tem == null)
        {
            Debug.LogWarning("没有这个声音: " + key);
            return;
        }

        // If any listed key is still playing, this sound is cancelled. This check runs before the
        // stop list, so a blocked sound stops nothing.
        if (!string.IsNullOrEmpty(tem.MutexSoundID))
        {
            foreach (string mutex in tem.MutexSoundID.Split(','))
            {
                if (IsPlaySoundEffect(mutex))
                {
                    return;
                }
            }
        }
        if (!string.IsNullOrEmpty(tem.MutexAndStopSoundID))
        {
            foreach (string mutex in tem.MutexAndStopSoundID.Split(','))
            {
                StopSoundEffect(mutex);
            }
        }

        string[] names = tem.Name.Split(':');
        // Random.Range with ints excludes its upper bound, so each name is equally likely; for
        // example, "a:b:c" picks index 0, 1 or 2.
        string name = names[Random.Range(0, names.Length)];
        AudioSource source = WJSound2D.PlayEffect(name, tem.IsLoop, tem.Volume, tem.Delay);
        // The clip is stored because WJSound2D reuses idle sources: a different clip on the same
        // source later means this key no longer owns it. Any earlier entry for the key is
        // replaced.
        sPlaying[key] = new PlayingSound() { source = source, clip = source.clip };
    }

    public static void StopSoundEffect(string key)
    {
        if (IsPlaySoundEffect(key))
        {
            sPlaying[key].source.Stop();
        }
        // The entry is removed whether or not it was still playing, so stale entries do not build
        // up.
        sPlaying.Remove(key);
    }

    public static bool IsPlaySoundEffect(string key)
    {
        PlayingSound playing;
        if (!sPlaying.TryGetValue(key, out playing))
        {
            return false;
        }
        // 声源可能已被别的音效占用
        return playing.source != null && playing.source.clip == playing.clip && playing.source.isPlaying;
    }

    public static void PlayBackground(string key)
    {
        SoundTemplate tem = SoundTemplate.Tem(key);
        if (tem == null)
        {
            Debug.LogWarning("没有这个背景音乐: " + key);
            return;
        }
        WJSound2D.PlayBackgroundMusic(tem.Name, tem.Volume);
    }

    #endregion

    #region 广告 ---------------------------------------------------------------

    /// <summary>
    /// 在 pos 显示广告条(去广告后不显示)
    /// </summary>
    public static void ShowAds(AdsPosition pos)
    {
        // The side is stored before the purchase check, so ShowAdsLastPos uses the requested side
        // even while ads are removed.
        sAdsLastPos = pos;
        if (IsAdsRemoved())
        {
            return;
        }
        WJUtils.ShowAds(pos == AdsPosition.Top);
    }

    public static void ShowAdsLastPos()
    {
        ShowAds(sAdsLastPos);
    }

    public static AdsPosition GetAdsLastPos()
    {
        return sAdsLastPos;
    }

    /// <summary>
    /// 广告条真的显示着
    /// </summary>
    public static bool IsAdsReallyVisible()
    {
        return !IsAdsRemoved() && WJUtils.IsAdsVisible();
    }

    /// <summary>
    /// 广告条的大小(像素), 不显示时为0
    /// </summary>
    public static Vector2 GetAdsRealSize()
    {
        if (!IsAdsReallyVisible())
        {
            return Vector2.zero;
        }
        return WJUtils.Dp2Pixel(ADS_SIZE_DP);
    }

    /// <summary>
    /// 广告条的大小(NGUI单位)
    /// </summary>
    public static Vector2 GetAdsRealSizeNgui()
    {
        Vector2 size = GetAdsRealSize();
        return new Vector2(WJUtils.Pixel2Ngui(size.x), WJUtils.Pixel2Ngui(size.y));
    }

    /// <summary>
    /// 广告那一侧的锚点(UI Root 下的名字)让出广告条的高度, 另一侧回到原位; 每次调用靠近一些
    /// </summary>
    public static void SetUIAnchorOffsetByAds(string[] adsSideAnchors, string[] otherSideAnchors)
    {
        SetUIAnchorOffsetByAds(FindAnchors(adsSideAnchors));
        foreach (UIAnchor anchor in FindAnchors(otherSideAnchors))
        {
            MoveAnchorOffset(anchor, 0f);
        }
    }

    /// <summary>
    /// 这些锚点让出广告条的高度(顶部的往下, 底部的往上), 每次调用靠近一些
    /// </summary>
    public static void SetUIAnchorOffsetByAds(UIAnchor[] anchors)
    {
        // The height is 0 when the banner is not really visible, so the same call eases the
        // anchors back toward 0.
        float height = GetAdsRealSize().y;
        foreach (UIAnchor anchor in anchors)
        {
            if (anchor == null)
            {
                continue;
            }
            // Only the three top sides get a negative target (they move down). Every other side,
            // including left, right and center, gets a positive one.
            bool top = anchor.side == UIAnchor.Side.Top || anchor.side == UIAnchor.Side.TopLeft || anchor.side == UIAnchor.Side.TopRight;
            MoveAnchorOffset(anchor, top ? -height : height);
        }
    }

    private static UIAnchor[] FindAnchors(string[] names)
    {
        List<UIAnchor> anchors = new List<UIAnchor>();
        foreach (string name in names)
        {
            GameObject go = GameObject.Find("UI Root/" + name);
            UIAnchor anchor = go != null ? go.GetComponent<UIAnchor>() : null;
            if (anchor != null)
            {
                anchors.Add(anchor);
            }
        }
        return anchors.ToArray();
    }

    private static void MoveAnchorOffset(UIAnchor anchor, float target)
    {
        float y = anchor.pixelOffset.y;
        // Each call moves 40% of the way to the target and snaps once the gap is under 1 pixel.
        // For example, from 0 toward -50 the offset goes -20, -32, -39.2 and so on.
        y = Mathf.Abs(target - y) < 1f ? target : y * 0.6f + target * 0.4f;
        anchor.pixelOffset = new Vector2(anchor.pixelOffset.x, y);
        anchor.enabled = true;
    }

    /// <summary>
    /// 插屏广告(去广告后不显示)
    /// force: 不受间隔限制; cache: 只缓存不显示; isMap: 在地图页, 间隔加倍
    /// </summary>
    public static void ShowChartBoost(bool force, bool cache, WJUtils.ChartboostLocation location, bool isMap)
    {
        if (IsAdsRemoved())
        {
            return;
        }
        if (cache)
        {
            WJUtils.CacheChartboost(location);
            return;
        }
        // The interval is 60 s, or 120 s on the map page. sLastChartboostTime starts at
        // float.MinValue, so the first non-forced call always passes.
        float interval = isMap ? CHARTBOOST_INTERVAL * 2f : CHARTBOOST_INTERVAL;
        if (!force && Time.realtimeSinceStartup - sLastChartboostTime < interval)
        {
            return;
        }
        // Forced shows also reset the timer, so the next normal show waits a full interval after
        // them.
        sLastChartboostTime = Time.realtimeSinceStartup;
        WJUtils.ShowChartboost(location);
    }

    #endregion

    #region 内购 ---------------------------------------------------------------

    private static string GetIapId(string storeKey)
    {
        StoreTemplate tem = StoreTemplate.Tem(storeKey);
        return tem != null ? tem.IapId : null;
    }

    /// <summary>
    /// 买了全部解锁(GetAll)
    /// </summary>
    public static bool IsInAppPurchased()
    {
        return WJUtils.IsPurchased(GetIapId("GetAll"));
    }

    /// <summary>
    /// 商店项 storeKey 已解锁(买了它或全部解锁)
    /// </summary>
    public static bool IsPurchased(string storeKey)
    {
        return IsInAppPurchased() || WJUtils.IsPurchased(GetIapId(storeKey));
    }

    public static bool IsGamePurchased(StoreTemplate storeTemplate, string storeKey)
    {
        // With a template given, its IapId is checked directly; the key lookup is only used when
        // no template is passed.
        if (storeTemplate == null)
        {
            return IsPurchased(storeKey);
        }
        return IsInAppPurchased() || WJUtils.IsPurchased(storeTemplate.IapId);
    }

    public static bool IsAdsRemoved()
    {
        return IsPurchased("NoAds");
    }

    /// <summary>
    /// 商店中的价格, 取不到时为空串
    /// </summary>
    public static string GetProductPriceByIapId(string iapId)
    {
        string price = WJUtils.GetIapPrice(iapId);
        // A null price becomes the empty string, so callers can display or concatenate it
        // directly.
        return price ?? string.Empty;
    }

    public static string GetIapPrice(string storeKey)
    {
        return GetProductPriceByIapId(GetIapId(storeKey));
    }

    public static string GetIapGetAllPrice()
    {
        return GetIapPrice("GetAll");
    }

    #endregion

    /// <summary>
    /// 从Resources实例化到parent下; destroySame: 先删掉parent下同名的
    /// </summary>
    public static GameObject InstantiateDump(string prefabPath, GameObject parent, bool destroySame)
    {
        if (destroySame && parent != null)
        {
            // The name is the last path segment plus "(Clone)", so "UI/Menu" gives "Menu(Clone)".
            // Find with a plain name checks only direct children, and DestroyImmediate removes the
            // match before the new copy is made.
            string name = prefabPath.Substring(prefabPath.LastIndexOf('/') + 1) + "(Clone)";
            Transform same = parent.transform.Find(name);
            if (same != null)
            {
                Object.DestroyImmediate(same.gameObject);
            }
        }
        return WJUtils.InstantiatePrefab(prefabPath, parent);
    }
}
