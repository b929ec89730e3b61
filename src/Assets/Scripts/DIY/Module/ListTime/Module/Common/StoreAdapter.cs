/*
 * Decides how a store item is locked and shows or removes its gold price tag to match. Start looks
 * up the item template by m_Key and sets m_lockType from the template's lock, free-get and
 * gold-cost values. It also reads the saved purchase flag from PlayerPrefs. GoldBuy later deducts
 * coins, stores that flag, removes the price tag and raises OnGet. IsUnlock, IsGoldLock and the
 * other query methods read the same state.
 */
using System;
using UnityEngine;

/// <summary>
/// Store的适配器
/// 挂在StoreScrollTemplate下,
/// 管理道具 key, 显示m_goldPriceTag/解锁是影藏m_goldPriceTag
/// 解锁的时候会发出消息 OnGet ..
/// </summary>
public class StoreAdapter : MonoBehaviour {
    /// <summary>
    /// OnGet handlers receive the adapter whose item was just bought with gold.
    /// </summary>
    public delegate void EventGet(StoreAdapter sender);

    /// <summary>
    /// 锁的类型
    /// </summary>
    public enum LockType
    {
        IAP,
        GetFree,
        IAPAndGetFree,
        Gold ,
        None
    } 

    /// <summary>
    /// 解锁的事件
    /// </summary>
    public event EventGet OnGet; 

    [Header("ScrollTemplete里面对应的Key")]
    public string m_Key = string.Empty;

    /// <summary>
    /// 金币解锁标记
    /// </summary>
    public const string s_key = "Gold";

    /// <summary>
    /// 这个可以直接设置为 <Value> "PriceTag"</Value>
    /// </summary>
    [Header("解锁时候需要移出的PriceTag, 不手动设置的话,会自动根据m_goldPriceGameObjectName去搜索")]
    public string m_goldPriceGameObjectName = "PriceTag";

    /// <summary>
    /// 解锁的价格的物体
    /// </summary>
    public GameObject m_goldPriceTag = null;

    /// <summary>
    /// 对应的物体
    /// </summary>
    [Header("对应的图片或者精灵")]
    public GameObject m_mainObject = null;

    [Header("LockType, 会更具配置表选 不需要改")]
    public LockType m_lockType = LockType.None;

    /// <summary>
    /// Cached purchase state. It is loaded from PlayerPrefs in SuperStart only when the template
    /// has a gold cost, and set to true by GoldBuy.
    /// </summary>
    protected bool m_goldBuy = false;
    protected int m_goldCost = 0;

    public bool IsGoldBuy
    {
        get { return m_goldBuy; }
    }
    public int GoldCost
    {
        get { return m_goldCost; }
    }

    #region 构造

    void Awake()
    {
        SuperAwake();
    }
    protected virtual void SuperAwake()
    {

    }

	// Use this for initialization
	void Start () {
        SuperStart();
    }
    protected virtual void SuperStart()
    {
        // Finds the price tag by m_goldPriceGameObjectName if none was assigned, then destroys it.
        // It is used by every branch where gold pricing does not apply.
        Func<bool> initGold = delegate()
        {
            //query priceTag...
            if (!m_goldPriceTag)
            {
                m_goldPriceTag = WJUtils.FindGameObjectByNameInAllChildren(gameObject, m_goldPriceGameObjectName);
            }
            //destory priceTag..
            if (m_goldPriceTag)
            {
                Destroy(m_goldPriceTag);
            }
            return true;
        };
        //////////////////////////////////////////////////////////////////////////
        if (string.IsNullOrEmpty(this.m_Key))
        {
            initGold();
            m_lockType = LockType.None;
            return;
        }
        ScrollItemTemplate item = ScrollItemTemplate.Tem(m_Key);
        if (item == null)
        {
            initGold();
            m_lockType = LockType.None;
            return;
        }
        if (item.IsLocked && item.CanGetFree )
        {
            initGold();
            m_lockType = LockType.IAPAndGetFree;
            return;
        }
        else if (item.IsLocked && !item.CanGetFree)
        {
            initGold();
            m_lockType = LockType.IAP;
            return;
        }
        else if (!item.IsLocked && item.CanGetFree)
        {
            initGold();
            m_lockType = LockType.GetFree;
            return;
        }

        // With a cost of 0, m_lockType is not assigned here and keeps its earlier value. If that
        // value is None, the tag is removed further down.
        m_goldCost = item.GoldCosted;
        if (m_goldCost > 0)
        {
            m_goldBuy = GetGoldBuy();
            m_lockType = LockType.Gold;
        }
        //m_lockType from ini file ...
        if (m_lockType == LockType.Gold)
        {
            //query priceTag...
            if (!m_goldPriceTag)
            {
                m_goldPriceTag = WJUtils.FindGameObjectByNameInAllChildren(gameObject, m_goldPriceGameObjectName);
            }
            if (this.IsGoldBuy)
            {
                //destory priceTag..
                if (m_goldPriceTag)
                {
                    Destroy(m_goldPriceTag);
                }
            }
            else
            {
                //set priceTag
                if (m_goldPriceTag)
                {
                    m_goldPriceTag.SetActive(true);
                    // The cost is written into the "Num" label under the tag, so a cost of 30
                    // shows as "30".
                    UILabel numLabel = GameUtils.GetComponent<UILabel>(m_goldPriceTag , "Num","/");
                    if (numLabel)
                    {
                        numLabel.text = m_goldCost.ToString();
                    }
                }
            }
        }//m_lockType == LockType.Gold

        if (m_lockType == LockType.None)
        {
            initGold();
        }

    }//Start()

    #endregion

    /// <summary>
    /// A Gold item is unlocked only once it has been bought. Every other lock type, IAP included,
    /// returns true.
    /// </summary>
    public bool IsUnlock()
    {
        if (m_lockType == LockType.IAPAndGetFree)
            return true;
        else if (m_lockType == LockType.None)
            return true;
        else if (m_lockType == LockType.GetFree)
            return true;
        else if (m_lockType == LockType.Gold)
            return IsGoldBuy;
        return true;
    }

    /// <summary>
    /// Reads the template and PlayerPrefs directly instead of m_lockType. It therefore gives an
    /// answer even before Start has run.
    /// </summary>
    public bool IsTemplateGoldLock()
    {
        if (string.IsNullOrEmpty(m_Key))
            return false;
        if (ScrollItemTemplate.Tem(m_Key) != null && ScrollItemTemplate.Tem(m_Key).GoldCosted > 0)
        {
            if (!GetGoldBuy())
                return true;
        }
        return false;
    }
    public bool IsGoldLock()
    {
        // Depends on m_lockType and m_goldBuy, so it is only meaningful after SuperStart.
        return m_lockType == LockType.Gold && !IsGoldBuy;
    }

    /// <summary>
    /// 针对当前对象判定
    /// </summary>
    /// <returns></returns>
    public bool GetGoldBuy()
    {
        int i = GetGoldBuyInt();
        return i == 1;
    }
    /// <summary>
    /// 【-1】(未解锁) 【1】 解锁
    /// </summary>
    /// <returns></returns>
    protected int GetGoldBuyInt()
    {
        if (string.IsNullOrEmpty(s_key))
            return -1;
        return PlayerPrefs.GetInt(GetPlayerPrefsKey(), -1);
    }
    public string GetPlayerPrefsKey()
    {
        // For example, an m_Key of "Hat" gives the PlayerPrefs key "Gold_Hat".
        return   s_key + "_" + m_Key;
    }
    /// <summary>
    /// 针对当前对象判定
    /// </summary>
    /// <returns></returns>
    public bool CanGoldBuy()
    {
        // Compares the current coin total to the cost cached in SuperStart. With 50 coins and a
        // cost of 30, this returns true.
        return Singleton<GameData>.Instance.GetCoins() >= m_goldCost;
    }
    /// <summary>
    /// 尝试购买
    /// 扣除金币并且保存解锁状态, 当前对象
    /// </summary>
    /// <returns></returns>
    public void GoldBuy()
    {
        // Returns silently when coins are short, so no event fires and nothing is saved.
        if (!CanGoldBuy())
            return;
        Singleton<GameData>.Instance.AddCoins(-m_goldCost);
        // Persists the unlock so that later GetGoldBuy calls, including those made in future
        // sessions' Start, see 1.
        PlayerPrefs.SetInt(GetPlayerPrefsKey(), 1);
        //隐藏
        if (m_goldPriceTag)
        {
            Destroy(m_goldPriceTag);
        }
        m_goldBuy = true;
        //事件
        if (OnGet != null)
        {
            // Raised only after coins are deducted, the flag is saved and the tag is removed, so
            // handlers see the finished unlock.
            OnGet(this);
        }
    }

}//StoreAdapter
