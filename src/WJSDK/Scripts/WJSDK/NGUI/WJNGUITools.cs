/*
 * Two NGUI helpers. One springs a scroll view along its movement axis to a given coordinate; the
 * other builds a clickable sprite child wired to a named method.
 */
using UnityEngine;

/**
* NGUI 的扩展工具
* 滚动框自动滚动; 在物体下添加按钮
*/
public static class WJNGUITools
{
	/// <summary>
	/// 滚动框以 strength 的弹力滚到它移动方向上的位置 position
	/// </summary>
	public static void ScrollViewAutoScroll(UIScrollView scrollView, float strength, float position)
	{
		if (scrollView == null)
		{
			return;
		}
		// Vertical scroll views move on y; every other movement setting uses x.
		GameUtils.PointType axis = scrollView.movement == UIScrollView.Movement.Vertical ? GameUtils.PointType.y : GameUtils.PointType.x;
		GameUtils.SpringPanelBegin(scrollView.gameObject, GameUtils.OnlySetVectorOne(position, scrollView.transform.localPosition, axis), strength);
	}

	/// <summary>
	/// 添加名为 spriteName 的按钮子物体(带同名精灵和碰撞体), 点击时调用 target 的 method
	/// </summary>
	public static GameObject AddButton(this GameObject parent, UIAtlas atlas, string spriteName, int depth, MonoBehaviour target, string method)
	{
		GameObject go = NGUITools.AddChild(parent);
		go.name = spriteName;
		UISprite sprite = NGUITools.AddSprite(go, atlas, spriteName, depth);
		sprite.name = spriteName;
		BoxCollider box = go.AddComponent<BoxCollider>();
		// The collider matches the sprite's size so the whole sprite takes clicks; its depth is 0.
		box.size = new Vector3(sprite.width, sprite.height, 0f);
		UIButton button = go.AddComponent<UIButton>();
		button.onClick.Add(new EventDelegate(target, method));
		return go;
	}
}
