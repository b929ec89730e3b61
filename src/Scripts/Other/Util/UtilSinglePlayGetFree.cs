/*
 * Plays a rewarded video for an unlock key and runs the caller's callback only if the reward event
 * fired before the close event. The callback and flag are static, so a second call before close
 * replaces the pending callback.
 */
using UnityEngine;

public class UtilSinglePlayGetFree {

	public static ED_Void s_getFreeRewardVideoCallBack = null;
	public static bool m_isReward = false;

	public static void PlayGetFreeRewardVideo(string getFreeLockKey, ED_Void callBack)
	{
		s_getFreeRewardVideoCallBack = callBack;
		m_isReward = false;
		WJUtils.OnGetFreeRewardVideoCallback += GetFreeRewardVideoCallback;
		WJUtils.OnGetFreeRewardVideoClose += GetFreeVideoCloseCallback;
		WJUtils.PlayGetFreeRewardVideo(getFreeLockKey, true);
	}

	public static void GetFreeRewardVideoCallback(string getFreeLockKey, int rewarded)
	{
		m_isReward = true;
	}

	public static void GetFreeVideoCloseCallback(string getFreeLockKey, int rewarded)
	{
		// A close with no earlier reward event skips the callback, then both handlers are
		// unsubscribed.
		if (s_getFreeRewardVideoCallBack != null && m_isReward)
			s_getFreeRewardVideoCallBack();
		s_getFreeRewardVideoCallBack = null;
		m_isReward = false;
		WJUtils.OnGetFreeRewardVideoCallback -= GetFreeRewardVideoCallback;
		WJUtils.OnGetFreeRewardVideoClose -= GetFreeVideoCloseCallback;
	}
}
