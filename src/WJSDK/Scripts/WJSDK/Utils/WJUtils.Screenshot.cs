/*
 * Screen capture for WJUtils. CaptureScreen renders a camera into a temporary screen-sized render
 * texture and copies it into a new RGB24 texture, which the caller then owns. The watermark path
 * shows a template, waits, captures the main camera into sLastScreenshot and hides the template
 * again.
 */
using System;
using System.Collections;
using UnityEngine;

/**
* WJUtils 的截屏部分: 拍下相机的画面, 加水印
*/
public static partial class WJUtils
{
	/// <summary>
	/// 把相机拍到的画面读到新的贴图中
	/// </summary>
	public static Texture2D CaptureScreen(Camera camera)
	{
		int width = Screen.width;
		int height = Screen.height;
		RenderTexture rt = new RenderTexture(width, height, 24, RenderTextureFormat.ARGB32);
		RenderTexture oldTarget = camera.targetTexture;
		camera.targetTexture = rt;
		camera.Render();

		// ReadPixels copies from RenderTexture.active, so the render target must be made active
		// first.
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
		// The coroutine runs on the entry object, so WJApplication must have awoken before this
		// call.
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
}
