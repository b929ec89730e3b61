/*
 * Fade base: call Init first, then FadeIn or FadeOut with a completion callback.
 */
using UnityEngine;

public abstract class LoadingFade : MonoBehaviour
{
	public abstract void Init();

	public abstract void FadeIn(ED_Void callback);

	public abstract void FadeOut(ED_Void callback);
}
