/*
 * Shows a pop-up panel that offers a gold purchase for a locked store item. The static Popup
 * creates the panel when the item's StoreAdapter reports a gold lock and no panel is counted as
 * live. It then hands over the locked object, which Start uses to fill in the cost and copy the
 * item's sprite or texture. Start also wires the three buttons and tweens the Move node back to
 * the local position recorded in Awake while fading the mask in. A static counter, raised in Awake
 * and lowered in OnDestroy, is what IsShow reads. While m_updateStatus is set, Update picks the
 * enough-gold or not-enough-gold group from CanGoldBuy every frame; any button click clears the
 * flag and slides the panel out before destroying it.
 */
using UnityEngine;
using DG.Tweening;

public class TipsPop : MonoBehaviour
{

    /// <summary>
    /// Must be assigned before Start reads it; Popup sets it right after instantiating the prefab,
    /// before Start has run.
    /// </summary>
    [Header("程序用，策划不要动")]
    public GameObject m_lockObject;


	public StoreAdapter m_adapter;
	
    protected GameObject m_move;
	protected UISprite m_sprite;
	protected UITexture m_texture;
	protected UIButton m_buy;
	protected UIButton m_cancelBuy;
	protected UIButton m_cancel;
	protected UILabel m_goldCost;
	protected UIWidget m_limit;
	protected UITexture m_mask;
	/// <summary>
	/// Alpha the mask was authored with, saved in Awake so the mask can start transparent and fade
	/// back up to it on entry.
	/// </summary>
	protected float m_maskAlptha;
	/// <summary>
	/// Gates Update: set at the end of Start and cleared by every button click, so collider states
	/// stop being rewritten while the panel leaves.
	/// </summary>
	protected bool m_updateStatus;

    [Header("面板移入的曲线")]
    public Ease m_easeEnter = Ease.InOutSine;
    [Header("面板进入的时间")]
    public float m_enterTime = 0.5f;

    [Header("面板移出的曲线")]
    public Ease m_easeOut = Ease.InOutSine;
    [Header("面板移出的时间")]
    public float m_outTime = 0.5f;


    protected Vector3 m_moveOldPos = Vector3.zero;
    protected Vector3 m_outPos = Vector3.zero;


	/// <summary>
	/// Count of live panels, shared by all instances; Popup refuses to open another while it is
	/// above zero.
	/// </summary>
	protected static int s_ref = 0;

	private void Awake()
	{
		SuperAwake();
	}
	
	protected virtual void SuperAwake()
	{
		AddRef();
		
		m_move = WJUtils.FindGameObjectByName(gameObject,"Move");
        m_moveOldPos = m_move.transform.localPosition;
		
		var frameGo = GameUtils.FindGameObjectByName(gameObject, "Move/frame", "/");
		var framesize = GameUtils.GetWidgetSize2D(frameGo);
		// Target of the exit tween, derived from the frame widget's size with a bottom anchor.
		m_outPos = GameUtils.SetTransformOutScreen2D(m_move, framesize.x, framesize.y, AnchorType.Bottom);
		
		m_goldCost = GameUtils.GetComponent<UILabel>(gameObject, "Move/CoinEnough/coin/Num","/");
		m_limit =  GameUtils.GetComponent<UIWidget>(gameObject, "Move/limit","/");
		m_mask = GameUtils.GetComponent<UITexture>(gameObject, "Mask","/");
		// Hides the mask immediately so the entry tween can fade it from zero to the saved alpha.
		if (m_mask)
		{
			m_maskAlptha = m_mask.color.a;
			GameUtils.SetAlpha(m_mask.gameObject, 0f);
		}
	}
	
	private void Start() 
	{
		SuperStar();
	}
	
	protected virtual void SuperStar()
	{
		var store = m_lockObject.GetComponent<StoreAdapter>();
		m_adapter = m_lockObject.GetComponent<StoreAdapter>();
		// With no lock object or StoreAdapter there is nothing to sell, so the panel removes
		// itself; OnDestroy still releases the count.
		if(!m_lockObject || !m_adapter)
		{
			Destroy(gameObject);
			return;
		}
		// The adapter's key selects the item template, which supplies the cost and optional icon
		// position and scale strings.
		var temp = ScrollItemTemplate.Tem(m_adapter.m_Key);
		if (temp == null)
		{
			Destroy(gameObject);
			return;
		}
		m_goldCost.text = temp.GoldCosted.ToString();
		
		Vector2 posOffset = Vector2.zero;
		Vector2 scaleOffset = Vector2.zero;
		if(!string.IsNullOrEmpty(temp.IconPosition))
		{
			posOffset = GameUtils.String2Vector2(temp.IconPosition);
		}
		// An empty IconScale leaves scaleOffset at zero, which below selects fitting the icon into
		// the limit widget.
		if(!string.IsNullOrEmpty(temp.IconScale))
		{
			scaleOffset = GameUtils.String2Vector2(temp.IconScale);
		}
		
		UISprite sprite = null;
		UITexture tex = null;
		// The icon is copied from the adapter's main object when one is set, otherwise from the
		// lock object itself.
		if(m_adapter.m_mainObject)
		{
			sprite = m_adapter.m_mainObject.GetComponent<UISprite>();
			tex = m_adapter.m_mainObject.GetComponent<UITexture>();
		}
		else
		{
			sprite =m_lockObject.GetComponent<UISprite>();
			tex = m_lockObject.GetComponent<UITexture>();
		}
		
		m_sprite =GameUtils.GetComponent<UISprite>(gameObject, "Move/sprite","/");
		m_texture = GameUtils.GetComponent<UITexture>(gameObject, "Move/texture","/");
		
		// A UISprite takes priority; the texture branch runs only when no sprite was found.
		if(sprite)
		{
			m_sprite.gameObject.SetActive(true);
			m_texture.gameObject.SetActive(false);
			m_sprite.atlas = sprite.atlas;
			m_sprite.spriteName = sprite.spriteName;
			m_sprite.MakePixelPerfect();
			float width = m_sprite.width; 
			float height = m_sprite.height;
			// A zero scale confines the icon to m_limit; otherwise the pixel-perfect size is
			// scaled per axis and truncated, e.g. 120x80 with IconScale 0.5,2 gives 60x160.
			if(Vector2.zero == scaleOffset)
			{
				GameUtils.ConfineWidget(m_sprite.gameObject,m_limit.gameObject);
			}
			else
			{
				m_sprite.width =  (int)(scaleOffset.x * width);
				m_sprite.height =  (int)(scaleOffset.y * height);
			}
		}
		else
		{
			m_sprite.gameObject.SetActive(false);
			m_texture.gameObject.SetActive(true);
			m_texture.mainTexture = tex.mainTexture;
			m_texture.MakePixelPerfect();
			float width = m_texture.width; 
			float height = m_texture.height;
			if(Vector2.zero == scaleOffset)
			{
				GameUtils.ConfineWidget(m_texture.gameObject,m_limit.gameObject);
			}
			else
			{
				m_texture.width =  (int)(scaleOffset.x * width);
				m_texture.height =  (int)(scaleOffset.y * height);
			}
		}
		
		m_buy = GameUtils.GetComponent<UIButton>(gameObject, "Move/CoinEnough/button_buy","/");
		m_cancelBuy =GameUtils.GetComponent<UIButton>(gameObject, "Move/CoinEnough/button_cancel","/");
		m_cancel = GameUtils.GetComponent<UIButton>(gameObject, "Move/CoinNotEnough/button_cancel","/");
		
		// Disabling touch and clearing m_updateStatus before the exit tween stops a second click,
		// and stops Update from re-enabling colliders while the panel slides out.
		m_buy.onClick.Add(new EventDelegate(delegate() {
			Common.PlaySoundEffect("Common:buyOk");
			UtilSound.Button();
			m_adapter.GoldBuy();
			m_updateStatus = false;
			EnableTouch(false);
			MoveOutAndDestory();
		}));
		
		m_cancelBuy.onClick.Add(new EventDelegate(delegate() {
			UtilSound.Button();
			m_updateStatus = false;
			EnableTouch(false);
			MoveOutAndDestory();
		}));
		
		m_cancel.onClick.Add(new EventDelegate(delegate() {
			UtilSound.Button();
			m_updateStatus = false;
			EnableTouch(false);
			MoveOutAndDestory();
		}));
		// Calling Update directly shows the right button group before the entry tween starts,
		// rather than a frame later.
		m_updateStatus = true;
		Update();

        m_move.transform.DOLocalMove(m_moveOldPos, m_enterTime).SetEase(m_easeEnter);
		DOTween.ToAlpha(()=>m_mask.color,x=>m_mask.color = x,m_maskAlptha,m_enterTime);
	}
	
	private void OnDestroy()
	{
		SuperDestroy();
	}
	
	protected virtual void SuperDestroy()
	{
		ReleaseRef();
	}
	
	/// <summary>
	/// Each frame both groups are looked up by path; only the visible group's buttons keep enabled
	/// colliders.
	/// </summary>
	private void Update()
	{
		if(m_updateStatus && m_adapter)
		{
			var goldEnough = GameUtils.FindGameObjectByName(gameObject,"Move/CoinEnough","/");
			var goldNotEnough = GameUtils.FindGameObjectByName(gameObject,"Move/CoinNotEnough","/");
			
			if(m_adapter.CanGoldBuy())
			{
				goldEnough.SetActive(true);
				goldNotEnough.SetActive(false); 			
				
				GameUtils.EnableBehaviour<BoxCollider>(m_buy.gameObject, true);
				GameUtils.EnableBehaviour<BoxCollider>(m_cancelBuy.gameObject, true);
				GameUtils.EnableBehaviour<BoxCollider>(m_cancel.gameObject, false);	
			}
			else
			{
				GameUtils.EnableBehaviour<BoxCollider>(m_buy.gameObject, false);
				GameUtils.EnableBehaviour<BoxCollider>(m_cancelBuy.gameObject, false);
				GameUtils.EnableBehaviour<BoxCollider>(m_cancel.gameObject, true);	
				goldEnough.SetActive(false);
				goldNotEnough.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Returns 1 when a new panel was created and -1 when one is already live. It returns 0 when
	/// the object is missing, has no StoreAdapter, or is not gold-locked.
	/// </summary>
	public static int Popup(GameObject go,GameObject parent)
	{
		if(!go)
		{
			return 0;
		}
		
		var adapter = go.GetComponent<StoreAdapter>();
		if(!adapter)
		{
			return 0;
		}
		
		if(adapter.IsGoldLock())
		{
			if(IsShow())
			{
				return -1;
			}
			// TipsPop is added when the prefab lacks it; AddComponent runs Awake at once, so the
			// counter rises either way.
			var popGo = WJUtils.InstantiatePrefab("Prefab/TipsPop",parent);
			var pop = popGo.GetComponent<TipsPop>();
			if(!pop)
			{
				 pop = popGo.AddComponent<TipsPop>();
			}
			pop.m_lockObject = go;
			return 1;
		}
		else
		{
			return 0;
		}
	}
	
	public static bool IsShow()
	{
		return s_ref > 0;
	}
	
	/// <summary>
	/// Clamped at zero so extra releases cannot leave IsShow reporting false while a later AddRef
	/// is still pending.
	/// </summary>
	public static void ReleaseRef()
	{
		s_ref--;
		s_ref = s_ref < 0 ? 0 : s_ref;
	}
	
	public static void AddRef()
	{
		s_ref++;
	}




    protected void EnableTouch(bool b)
    {
        GameUtils.EnableBehaviour<BoxCollider>(m_buy.gameObject, b);
        GameUtils.EnableBehaviour<BoxCollider>(m_cancelBuy.gameObject, b);
        GameUtils.EnableBehaviour<BoxCollider>(m_cancel.gameObject, b);
    }


    /// <summary>
    /// The panel is destroyed only when the move tween completes, which then releases the count via
    /// OnDestroy; the mask fades to zero over the same time.
    /// </summary>
    protected void MoveOutAndDestory()
    {
        m_move.transform.DOLocalMove(m_outPos, m_outTime).SetEase(m_easeOut).OnComplete(delegate () 
        { 
            Destroy(gameObject); 
        });
        DOTween.ToAlpha(() => m_mask.color, x => m_mask.color = x, 0, m_outTime);
    }
}
