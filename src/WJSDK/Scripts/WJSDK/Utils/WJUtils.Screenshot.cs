using System;
using System.IO;
using System.Collections;
using UnityEngine;
using PhoneSDK;

/**
* WJUtils 的截屏部分: 拍下相机的画面, 加水印, 存文件, 存到系统相册
*/
public static partial class WJUtils
{
	private static Texture2D sLastScreenshot = null;

	/// <summary>
	/// 把相机拍到的画面读到新的贴图中
	/// </summary>
	public static Texture2D CaptureScreen(Camera camera)
	{
		int width = Screen.width;
		int height = Screen.height;
		RenderTexture rt = new RenderTexture(width, height, 24);
		RenderTexture oldTarget = camera.targetTexture;
		camera.targetTexture = rt;
		camera.Render();

		RenderTexture.active = rt;
		Texture2D texture = new Texture2D(width, height, TextureFormat.RGB24, false);
		texture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		texture.Apply();

		camera.targetTexture = oldTarget;
		RenderTexture.active = null;
		UnityEngine.Object.Destroy(rt);
		return texture;
	}

	/// <summary>
	/// 显示水印模板, delay秒后截屏(带水印)作为最后的截屏, 隐藏模板并回调
	/// </summary>
	public static void AppendWatermarkTemplate(GameObject template, Action<Texture2D> onFinish, float delay)
	{
		WJApplication.AppInstance.StartCoroutine(DoAppendWatermark(template, onFinish, delay));
	}

	private static IEnumerator DoAppendWatermark(GameObject template, Action<Texture2D> onFinish, float delay)
	{
		if (template != null)
		{
			template.SetActive(true);
		}
		yield return new WaitForSeconds(delay);

		ReleaseLastScreenshot();
		sLastScreenshot = CaptureScreen(Camera.main);
		if (template != null)
		{
			template.SetActive(false);
		}
		if (onFinish != null)
		{
			onFinish(sLastScreenshot);
		}
	}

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
		string name = unique ? "screenshot_" + DateTime.Now.ToString("yyyyMMddHHmmss") : "screenshot";
		string path = GetWritableFolderPath("Screenshot") + "/" + name + ".png";
		File.WriteAllBytes(path, sLastScreenshot.EncodeToPNG());
		return path;
	}

	public static void SaveLastScreenshotToSystemAlbum(string albumName)
	{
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
			UnityEngine.Object.Destroy(sLastScreenshot);
		}
		sLastScreenshot = null;
	}
}
