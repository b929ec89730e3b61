/*
 * Update calls SuperUpdate, which runs OnDoRefresh once while the flag is set and then clears it.
 * The flag starts set, so the first frame refreshes.
 */
using UnityEngine;

/// <summary>
/// 比较典型的脏标记对象.
/// </summary>
public class DirtyObject : MonoBehaviour {

	protected bool mIsDirty = true;												// 脏标记.

    public bool IsDirty
    {
        get { return mIsDirty; }
        set { mIsDirty = value; }
    }

    /// <summary>
    /// 丢弃最近一次状态更新，需要刷新.
    /// </summary>
    public void Dirty()
    {
        IsDirty = true;
    }

	/// <summary>
    /// 发生更新.
	/// </summary>
	protected virtual void OnDoRefresh()
	{

	}

    protected virtual void SuperUpdate()
    {
        if (mIsDirty)
        {
            OnDoRefresh();
            // Cleared after the refresh, so a Dirty call made inside OnDoRefresh is lost.
            mIsDirty = false;
        }
    }

	void Update()
	{
		SuperUpdate();
	}
}
