/*
 * Static helpers that find objects by name, load Resources prefabs, create writable folders, do
 * small geometry sums and write the screenshot held in sLastScreenshot to a file. The rest are
 * thin wrappers around NativeSDK for banners, interstitials, reward videos, purchases, rating,
 * mail, sharing and more-games. Results from reward videos and purchases come back through
 * delegates passed to NativeSDK; these raise the static events or call the caller's callback.
 * sIapDisabled gates purchases, and sAdsShown records whether the banner was requested.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using PhoneSDK;

/**
* WJ框架的常用工具
* 查找物体, 实例化Prefab, 可写目录, 几何计算, 截屏的文件
* 以及手机SDK的调用: 广告, 激励视频, 内购, 网络, 评分, 邮件, 网页, 分享, 更多游戏, GameCenter
*/
public static partial class WJUtils
{
	/// <summary>
	/// Each value is sent to NativeSDK by name through ToString, so Default sends the string
	/// "Default".
	/// </summary>
	public enum ChartboostLocation
	{
		Default,
	}

	/// <summary>
	/// callbackTag is the tag the caller passed in, handed back unchanged so the caller can tell
	/// requests apart.
	/// </summary>
	public delegate void IapCallbackDelegate(int callbackTag, string callbackValue);
	public delegate void RewardVideoCallbackDelegate(string key, int rewarded);

	/// <summary> 激励视频看完(得到奖励) </summary>
	public static event RewardVideoCallbackDelegate OnGetFreeRewardVideoCallback;
	/// <summary> 激励视频关闭 </summary>
	public static event RewardVideoCallbackDelegate OnGetFreeRewardVideoClose;

	/// <summary>
	/// When true, InAppPurchase returns without calling NativeSDK, so its callback never fires;
	/// InAppRestore does not check this flag.
	/// </summary>
	private static bool sIapDisabled = false;
	/// <summary>
	/// Records only the request; IsAdsVisible also needs NativeSDK to report a loaded banner.
	/// </summary>
	private static bool sAdsShown = false;
	private static Texture2D sLastScreenshot = null;

	#region 查找物体 -----------------------------------------------------------

	/// <summary>
	/// 在parent的子孙中按名字查找(先找直接路径, 再按层次逐层查找), 包括未激活的
	/// </summary>
	public static GameObject FindGameObjectByName(GameObject parent, string name)
	{
		if (parent == null || string.IsNullOrEmpty(name))
		{
			return null;
		}
		// Transform.Find takes a direct child name or a path such as "A/B"; only when that fails
		// does the level-by-level search run.
		Transform found = parent.transform.Find(name);
		if (found)
		{
			return found.gameObject;
		}

		// The queue searches breadth-first, so the shallowest match wins; parent itself is never
		// compared.
		Queue<Transform> queue = new Queue<Transform>();
		queue.Enqueue(parent.transform);
		while (queue.Count > 0)
		{
			foreach (Transform child in queue.Dequeue())
			{
				if (child.name == name)
				{
					return child.gameObject;
				}
				queue.Enqueue(child);
			}
		}
		return null;
	}

	/// <summary>
	/// 在parent自己和所有子孙中(深度优先)按名字查找, 包括未激活的
	/// </summary>
	public static GameObject FindGameObjectByNameInAllChildren(GameObject parent, string name)
	{
		if (parent == null)
		{
			return null;
		}
		// GetComponentsInChildren(true) includes parent and inactive objects in hierarchy order,
		// so the first match in that order wins, not the shallowest.
		foreach (Transform t in parent.GetComponentsInChildren<Transform>(true))
		{
			if (t.name == name)
			{
				return t.gameObject;
			}
		}
		return null;
	}

	public static T FindComponent<T>(GameObject parent, string name) where T : Component
	{
		GameObject go = FindGameObjectByName(parent, name);
		// Returns null when no object matches or when the object lacks a T.
		return go != null ? go.GetComponent<T>() : null;
	}

	/// <summary>
	/// 从Resources载入Prefab并实例化到parent下(名字如Unity的带"(Clone)"), 没有这个Prefab时返回null
	/// </summary>
	public static GameObject InstantiatePrefab(string prefabPath, GameObject parent = null)
	{
		GameObject prefab = Resources.Load(prefabPath) as GameObject;
		if (prefab == null)
		{
			Debug.LogWarning("InstantiatePrefab: no prefab " + prefabPath);
			return null;
		}

		GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
		if (parent != null)
		{
			Transform t = go.transform;
			// Parenting with worldPositionStays false and then copying the prefab's local values
			// gives the child the prefab's own local transform. Copying parent's layer lets
			// layer-filtered cameras treat it like its parent.
			t.SetParent(parent.transform, false);
			t.localPosition = prefab.transform.localPosition;
			t.localRotation = prefab.transform.localRotation;
			t.localScale = prefab.transform.localScale;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>
	/// 可写目录(persistentDataPath下), 不存在时创建
	/// </summary>
	public static string GetWritableFolderPath(string folder)
	{
		string path = Application.persistentDataPath;
		if (!string.IsNullOrEmpty(folder))
		{
			// For "Screenshot" this yields persistentDataPath + "/Screenshot"; a null or empty
			// folder yields persistentDataPath itself.
			path = path + "/" + folder;
		}
		if (!Directory.Exists(path))
		{
			Directory.CreateDirectory(path);
		}
		return path;
	}

	#endregion

	#region 计算 ---------------------------------------------------------------

	/// <summary>
	/// 两个向量在水平面(绕Y轴)上的夹角, 带符号, 角度
	/// </summary>
	public static float CalcIncludedAngle(Vector3 from, Vector3 to)
	{
		// Setting y to 0 projects both vectors onto the XZ plane. Vector3.Angle gives 0 to 180,
		// and the sign of the cross product's y adds direction: from (0,0,1) to (1,0,0) the cross
		// is (0,1,0), so the result is +90.
		from.y = 0f;
		to.y = 0f;
		float angle = Vector3.Angle(from, to);
		return Vector3.Cross(from, to).y < 0 ? -angle : angle;
	}

	/// <summary>
	/// 线段ab上离p最近的点和距离
	/// </summary>
	public static void ClosestPointOnLine(Vector2 a, Vector2 b, Vector2 p, out Vector2 closest, out float distance)
	{
		Vector2 ab = b - a;
		float len2 = Vector2.Dot(ab, ab);
		// t is the projection of p onto ab, clamped to [0,1] so the point stays on the segment; a
		// == b gives t 0. For example, a (0,0), b (10,0) and p (15,3) give t 1.5, clamped to 1, so
		// closest is (10,0) and distance is about 5.83.
		float t = len2 > 0f ? Mathf.Clamp01(Vector2.Dot(p - a, ab) / len2) : 0f;
		closest = a + ab * t;
		distance = Vector2.Distance(p, closest);
	}

	/// <summary>
	/// 点是否在多边形内(射线法)
	/// </summary>
	public static bool IsPointInPoly(Vector2 p, Vector2[] poly)
	{
		bool inside = false;
		// j trails i, so every edge is tested, including the last-to-first one. An edge counts
		// only if it straddles p.y, which also keeps its two y values different for the division.
		// An empty array returns false.
		for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
		{
			if ((poly[i].y > p.y) != (poly[j].y > p.y) &&
				p.x < (poly[j].x - poly[i].x) * (p.y - poly[i].y) / (poly[j].y - poly[i].y) + poly[i].x)
			{
				inside = !inside;
			}
		}
		return inside;
	}

	/// <summary>
	/// dp(160dpi下的点)转像素
	/// </summary>
	public static Vector2 Dp2Pixel(Vector2 dp)
	{
		// At 320 dpi, 10 dp becomes 20 pixels; Unity reports dpi 0 when it is unknown, which makes
		// the result zero.
		return dp * (Screen.dpi / 160f);
	}

	/// <summary>
	/// 像素转NGUI单位
	/// </summary>
	public static float Pixel2Ngui(float pixel)
	{
		// FindObjectOfType runs on every call; without a UIRoot the pixel value is returned
		// unchanged.
		UIRoot root = UnityEngine.Object.FindObjectOfType<UIRoot>();
		return root != null ? pixel * root.pixelSizeAdjustment : pixel;
	}

	/// <summary>
	/// [0, max) 的随机整数
	/// </summary>
	public static int RandomInt(int max)
	{
		// The int overload of Random.Range excludes max, so RandomInt(3) gives 0, 1 or 2.
		return UnityEngine.Random.Range(0, max);
	}

	public static void CallAction_Void(Action<string> action, string param)
	{
		if (action != null)
		{
			action(param);
		}
	}

	#endregion

	#region 截屏文件 (拍屏幕在 WJUtils.Screenshot.cs) ------------------------------

	/// <summary>
	/// 把最后的截屏存为png, 返回文件路径; 没有截屏时返回空串
	/// unique: 用时间命名(不覆盖之前的)
	/// </summary>
	public static string SaveLastScreenshot(bool unique)
	{
		if (sLastScreenshot == null)
		{
			return string.Empty;
		}
		// Unique names change once per second, so two saves in the same second share a file; the
		// non-unique name is rewritten on every save.
		string name = unique ? "screenshot_" + DateTime.Now.ToString("yyyyMMddHHmmss") : "screenshot";
		string path = GetWritableFolderPath("Screenshot") + "/" + name + ".png";
		File.WriteAllBytes(path, sLastScreenshot.EncodeToPNG());
		return path;
	}

	public static void SaveLastScreenshotToSystemAlbum(string albumName)
	{
		// A unique file is written first, because SaveToAlbum takes a path; nothing happens when
		// there is no screenshot.
		string path = SaveLastScreenshot(true);
		if (!string.IsNullOrEmpty(path))
		{
			NativeSDK.SaveToAlbum(path, albumName);
		}
	}

	public static void ReleaseLastScreenshot()
	{
		if (sLastScreenshot != null)
		{
			// After the texture is destroyed and the field cleared, SaveLastScreenshot returns an
			// empty string until a new screenshot is set.
			UnityEngine.Object.Destroy(sLastScreenshot);
		}
		sLastScreenshot = null;
	}

	#endregion

	#region 手机SDK ------------------------------------------------------------

	public static bool IsNetworkAvailable()
	{
		return NativeSDK.IsNetworkAvailable();
	}

	// 广告条
	public static void ShowAds(bool top)
	{
		sAdsShown = true;
		NativeSDK.ShowBanner(top);
	}

	public static void HideAds()
	{
		sAdsShown = false;
		NativeSDK.HideBanner();
	}

	/// <summary>
	/// 广告条是否显示着(要求显示并且载入了广告)
	/// </summary>
	public static bool IsAdsVisible()
	{
		return sAdsShown && NativeSDK.IsBannerLoaded();
	}

	// 插屏广告
	public static void ShowChartboost(ChartboostLocation location)
	{
		NativeSDK.ShowInterstitial(location.ToString());
	}

	public static void CacheChartboost(ChartboostLocation location)
	{
		NativeSDK.CacheInterstitial(location.ToString());
	}

	// 激励视频
	public static bool IsGetFreeRewardVideoReady()
	{
		return NativeSDK.IsRewardVideoLoaded();
	}

	/// <summary>
	/// 播放激励视频, 看完时发 OnGetFreeRewardVideoCallback, 关闭时发 OnGetFreeRewardVideoClose
	/// onlyIfReady: 视频没准备好时不请求播放
	/// </summary>
	public static void PlayGetFreeRewardVideo(string key, bool onlyIfReady)
	{
		// With onlyIfReady false, the play request goes to NativeSDK whatever its readiness.
		if (onlyIfReady && !IsGetFreeRewardVideoReady())
		{
			Debug.Log("reward video not ready: " + key);
			return;
		}
		NativeSDK.PlayRewardVideo(key, delegate (bool finished)
		{
			// A finished video raises the reward event and then the close event, both with 1; an
			// unfinished one raises only the close event, with 0.
			int rewarded = finished ? 1 : 0;
			if (finished && OnGetFreeRewardVideoCallback != null)
			{
				OnGetFreeRewardVideoCallback(key, rewarded);
			}
			if (OnGetFreeRewardVideoClose != null)
			{
				OnGetFreeRewardVideoClose(key, rewarded);
			}
		});
	}

	// 内购
	public static void SetIapDisabled(bool disabled)
	{
		sIapDisabled = disabled;
	}

	/// <summary>
	/// 购买, 付款成功时回调 callback(tag, iapId), 商店记下已购买
	/// </summary>
	public static void InAppPurchase(int tag, string iapId, IapCallbackDelegate callback)
	{
		if (sIapDisabled)
		{
			Debug.Log("in-app purchase disabled: " + iapId);
			return;
		}
		NativeSDK.Purchase(iapId, delegate (bool paid)
		{
			// The callback runs only for a paid purchase; a failed or cancelled one gives no
			// callback.
			if (paid && callback != null)
			{
				callback(tag, iapId);
			}
		});
	}

	/// <summary>
	/// 恢复购买, 回调 callback(tag, "R") 表示恢复了商品, "N" 表示没有
	/// </summary>
	public static void InAppRestore(int tag, IapCallbackDelegate callback)
	{
		NativeSDK.Restore(delegate (List<string> restored)
		{
			if (callback != null)
			{
				// "R" is sent when the restored list has at least one id, and "N" otherwise.
				callback(tag, restored.Count > 0 ? "R" : "N");
			}
		});
	}

	/// <summary>
	/// 商店是否记录了这个商品已购买
	/// </summary>
	public static bool IsPurchased(string iapId)
	{
		// An empty id returns false without asking NativeSDK.
		return !string.IsNullOrEmpty(iapId) && NativeSDK.IsOwned(iapId);
	}

	/// <summary>
	/// 商店中的价格, 取不到时为null
	/// </summary>
	public static string GetIapPrice(string iapId)
	{
		return NativeSDK.GetPrice(iapId);
	}

	// 评分, 网页, 邮件, 分享
	public static void PromptForRating(string title, string message, string url, bool force)
	{
		NativeSDK.PromptForRating(title, message, url, force);
	}

	public static void OpenURL(string url)
	{
		NativeSDK.OpenURL(url);
	}

	/// <summary>
	/// mail: "收件人|主题|正文|附件" 以'|'分隔
	/// </summary>
	public static void SendEMail(string mail)
	{
		NativeSDK.SendEMail(mail);
	}

	public static void SharePhoto(string path, string text, string appId)
	{
		NativeSDK.SharePhoto(path, text, appId);
	}

	// 更多游戏, GameCenter, 统计
	public static bool IsMoreGameEnabled()
	{
		return NativeSDK.IsMoreGameAvailable();
	}

	public static void ShowMoreGameButton(int x, int y, int width, int height, string appId, string url, char style, bool animated)
	{
		NativeSDK.ShowMoreGameButton(x, y, width, height, appId, url, style, animated);
	}

	public static void HideMoreGameButton()
	{
		NativeSDK.HideMoreGameButton();
	}

	public static void ShowMoreGameDialog(string appId, string url)
	{
		NativeSDK.ShowMoreGameDialog(appId, url);
	}

	public static void GameCenterShowLeaderBoard()
	{
		NativeSDK.ShowLeaderBoard();
	}

	public static void UmengEvent(string eventName)
	{
		NativeSDK.LogEvent(eventName);
	}

	public static string GetThisAppVerName()
	{
		return Application.version;
	}

	/// <summary>
	/// 通知SDK后退出游戏
	/// </summary>
	public static void CallbackAndExit(string message)
	{
		// NativeSDK is told first, then the application quits.
		NativeSDK.Exit(message);
		Application.Quit();
	}

	#endregion
}
