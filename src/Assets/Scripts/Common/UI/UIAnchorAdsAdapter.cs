/*
 * Each frame, moves a top- or bottom-anchored NGUI widget clear of a banner ad and sizes a shared
 * "AdsMask" backdrop behind the ad. Update reads ad visibility and the last ad position from
 * Common. It skips anchors on other sides or on the edge opposite the ad. It then finds or creates
 * the mask under "UI Root" and eases both the mask height and the anchor's vertical pixel offset
 * toward their targets with a 60/40 blend per frame.
 */
using UnityEngine;
using DG.Tweening;

public class UIAnchorAdsAdapter : MonoBehaviour 
{
	/////////////////////////////////////////////////////////////////////
	// private function
	/////////////////////////////////////////////////////////////////////
	void Start()
    {

    }
	
	void Update () 
    {
		//有广告
		var bVisible = Common.IsAdsReallyVisible();

		//找UIAnchor
		var anchor = gameObject.GetComponent<UIAnchor>();

		if(!anchor)
			return;

		//判断UIAnchor是不是符合条件
		if( anchor.side != UIAnchor.Side.Bottom &&
			anchor.side != UIAnchor.Side.BottomLeft &&
			anchor.side != UIAnchor.Side.BottomRight &&
			anchor.side != UIAnchor.Side.Top &&
			anchor.side != UIAnchor.Side.TopLeft &&
			anchor.side != UIAnchor.Side.TopRight )
		{
			return;
		}
		// A bottom anchor only reacts when the ad sits at the bottom, and a top anchor only when
		// it sits at the top.
		if(	anchor.side == UIAnchor.Side.Bottom ||
			anchor.side == UIAnchor.Side.BottomLeft ||
			anchor.side == UIAnchor.Side.BottomRight)
		{
			if(Common.GetAdsLastPos() != Common.AdsPosition.Bottom)
				return;
		}
		if(	anchor.side == UIAnchor.Side.Top ||
			anchor.side == UIAnchor.Side.TopLeft ||
			anchor.side == UIAnchor.Side.TopRight)
		{
			if(Common.GetAdsLastPos() != Common.AdsPosition.Top)
				return;
		}

		//---------------------------
		var uiroot = GameObject.Find("UI Root");
		var tfuiroot = uiroot.transform;
		GameObject admask = null;
		{
			var tf = tfuiroot.Find("AdsMask");
			if(tf)
				admask = tf.gameObject;
		}


		//---------------------------
		float newlabel_dY = 0;
		//---------------------------定广告条的位置大小
		if(bVisible)
		{
			Common.AdsPosition ap = Common.GetAdsLastPos();
			Vector2 size = Common.GetAdsRealSizeNgui();
			if(admask == null)
			{
				admask = NGUITools.AddChild(uiroot, Resources.Load("UI/AdsMask") as GameObject);
				admask.transform.localPosition -= new Vector3(0,0,400);
				admask.name = "AdsMask";
			}

			UIAnchor anchor_admask = admask.GetComponent<UIAnchor>();
			UISprite sprite_admask = admask.GetComponent<UISprite>();
			// Moves the height 40% of the way toward the ad height each frame: a height of 100 and
			// an ad height of 150 give 120, and the int cast truncates.
			sprite_admask.SetDimensions(1536, (int)(sprite_admask.height*0.6f + 0.4f*size.y));
			if(ap == Common.AdsPosition.Bottom)
			{
				anchor_admask.side = UIAnchor.Side.Bottom;
				sprite_admask.pivot = UIWidget.Pivot.Bottom;
			}
			else
			{
				anchor_admask.side = UIAnchor.Side.Top;
				sprite_admask.pivot = UIWidget.Pivot.Top;
			}
			admask.SetActive(true);
			anchor_admask.enabled = true;

			// The target offset is the ad height, negated for a top ad so the widget moves down
			// and left positive for a bottom ad so it moves up.
			newlabel_dY = -Common.GetAdsRealSize().y;
			if(ap == Common.AdsPosition.Bottom)
			{
				newlabel_dY = -newlabel_dY;
			}
		}
		else if(admask != null)
		{
			UISprite sprite_admask = admask.GetComponent<UISprite>();
			UIAnchor anchor_admask = admask.GetComponent<UIAnchor>();
			// With no ad showing, the mask height shrinks by 40% each frame toward zero.
			sprite_admask.SetDimensions(1536, (int)(sprite_admask.height*0.6f));
			anchor_admask.enabled = true;
		}

		// When ads vanish the target is 0, so the offset decays back by the same 60/40 blend, for
		// example 100, then 60, then 36.
		if(anchor.pixelOffset.y != newlabel_dY)
		{
			anchor.pixelOffset.y = anchor.pixelOffset.y*0.6f + 0.4f*newlabel_dY;
			anchor.enabled = true;
		}
    }
}
