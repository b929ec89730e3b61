/*
 * Tweens a child widget's alpha between 0 and 1 over 0.6 seconds, then calls back; Init must run
 * first.
 */
using UnityEngine;
using DG.Tweening;

public class LoadingFade01 : LoadingFade
{
	protected UIWidget mWidget;
	
	public override void Init()
	{
		mWidget = this.gameObject.FindComponent<UIWidget>("Widget");
		mWidget.alpha = 0;
	}
	
	public override void FadeIn(ED_Void callback)
	{
		// The tween starts from the current alpha, so a half-faded widget still takes the full 0.6
		// seconds.
		DOTween.To(()=>mWidget.alpha, (float a)=>{ 
			mWidget.alpha  = a;
		}, 1, 0.6f)
		.OnComplete(() => {
			if(callback!=null) 
				callback();
        });
	}
	
	public override void FadeOut(ED_Void callback)
	{
		DOTween.To(()=>mWidget.alpha, (float a)=>{ 
			mWidget.alpha  = a; 
		}, 0, 0.6f)
		.OnComplete(() => {
			if(callback!=null) 
				callback();
        });

    }
}
