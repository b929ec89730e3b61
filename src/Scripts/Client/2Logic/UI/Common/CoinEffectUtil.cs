/*
 * Flies a pooled coin sprite under a UI parent from a start to an end world position, shrinking it
 * on the way. When the flight ends it hides the coin, credits coinNumber coins and runs the
 * optional callback. Experience is added right away, before the flight finishes.
 */
using UnityEngine;
using DG.Tweening;

public class CoinEffectUtil : MonoBehaviour
{
	protected static string s_parentDefaultName = "CoinPanel";
	protected static string s_coinName = "MoveCoin";
	protected static string s_coinPrefabPath = "Prefab/MoveCoin";

	public delegate void MoveEndCall();

	// 金币从世界坐标移动到本地坐标
	public static void CreateGoldAndMoveToUI( GameObject parent, Vector3 startWPos, Vector3 endWPos, int coinNumber  = 10, float moveTime = 0.5f, MoveEndCall call = null, bool addExp = true)
	{
		Debug.Log("<color=yellow>获得金币</color>");
		if (!parent)
		{
			parent = GameObject.Find(s_parentDefaultName);
		}

		GameObject coin =  null;
		// Pooling: the first inactive child whose name starts with the coin name is reused, and a
		// new one is instantiated only when none is free.
		for(int i = 0; i < parent.transform.childCount; i++)
		{
			Transform ts = parent.transform.GetChild(i);
			if(ts.name.StartsWith(s_coinName) && !ts.gameObject.activeSelf)
			{
				coin = ts.gameObject;
				break;
			}
		}

		if (!coin)
		{
			coin = NGUITools.AddChild(parent, Resources.Load(s_coinPrefabPath) as GameObject);
			coin.name = s_coinName;
		}

		coin.SetActive(true);
		coin.transform.localPosition = GameUtils.World2Location(coin, startWPos);
		coin.transform.localScale = Vector3.one * 0.35f;

		Vector3 eLocalP = GameUtils.World2Location(coin, endWPos);
		float wlen = Mathf.Abs(coin.transform.localPosition.x - eLocalP.x);
		float hlen = Mathf.Abs(coin.transform.localPosition.y - eLocalP.y);
		moveTime = 0.75f;
		// All three tweens run 0.75 s after a 0.1 s delay and ignore time scale. The different X
		// and Y eases bend the path. Only the X tween holds the completion callback.
		coin.transform.DOLocalMoveX(eLocalP.x, moveTime).SetDelay(0.1f).SetEase(Ease.OutSine).SetUpdate(true).OnComplete(() =>
		{
			coin.SetActive(false);
			Singleton<GameData>.Instance.AddCoins(coinNumber);
			if (call != null)
			{
				call();
			}
		});
		coin.transform.DOLocalMoveY(eLocalP.y, moveTime).SetDelay(0.1f).SetEase(Ease.InSine).SetUpdate(true);
		coin.transform.DOScale(Vector3.one * 0.25f, moveTime).SetDelay(0.1f).SetUpdate(true);

		UtilSound.Coreect1();

		// 加经验
		if (addExp)
		{
			Singleton<GameData>.Instance.AddExperience(Singleton<GameData>.Instance.Coin2Experience(coinNumber));
		}
	}
}
