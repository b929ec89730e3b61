/*
 * Builds an NGUI corner menu. A main button is anchored by UIAnchor, hidden horizontal and
 * vertical buttons fly out from it when the menu opens, and always-visible OutSide buttons sit
 * just beyond the expanded rows. Each button is named after its sprite and sends clicks to
 * OnButtonClick. The main button toggles the menu, the music button flips mute, and other buttons
 * notify ClickTarget through SendMessage. ToggleMenu flips m_opened before moving anything,
 * because the OutSide position helpers read it. A mute callback keeps the music sprite in step.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

[RequireComponent(typeof(UIAnchor))]
public class LBPopupMenu : MonoBehaviour
{
	public delegate void EventOpenMenu();
	public delegate void EventCloseMenu();
	public event EventOpenMenu OnOpenMenu;
	public event EventCloseMenu OnCloseMenu;

	// 全局变量
	public static LBPopupMenu Current = null;

	public float ANIMATION_TIME = 0.2f;

	// 平时的主按钮状态
	public UIAtlas ButtonAtlas;
	public string ButtonMain; // 主按钮图片名称

	public string ButtonMainOpened; // 打开的主按钮图片名称

	// 按钮位置
	public Vector2 ButtonPosition = Vector2.zero;

	// 按钮深度
	public int ButtonDepth = 500;

	// 按钮间距
	public int ButtonSpace = 10;

	// 扩展的水平排列的按钮
	public List<string> ButtonHorizontal;

	// 扩展的垂直排列的按钮
	public List<string> ButtonVertical;

	// 扩展的水平排列不可见的按钮
	public List<string> ButtonHorizontalOutSide;

	// 扩展的垂直排列不可见的按钮
	public List<string> ButtonVerticalOutSide;

	public string ButtonMusic; // 音乐按钮

	public string ButtonMusicMute; // 静音按钮

	// 按钮的音效(如果不设置则不播放)
	public AudioClip ClickAudioClip;

	// 按钮操作的目标对象
	public GameObject ClickTarget;

	// 当有效点击时调用目标对象的这个方法
	public string ClickTargetMethod;

	// 按钮的动画(如果不设置则不播放)
	public AnimationClip ClickAnimation;

	// 私有变量
	private bool m_opened = false;

	private GameObject m_buttonMain;
	private UIButton m_buttonMainUIButton;
	private Vector2 m_buttonSize;
	private Vector2 m_originPosition;
	private GameObject m_buttonMainSprite;
	private GameObject m_buttonMainOpenedSprite;

	private GameObject m_buttonMusicSprite;
	private GameObject m_buttonMusicMuteSprite;

	private GameObject m_verticalOutSideGo;

	private GameObject m_horizontalOutSideGo;

	// 生命周期

	private void Awake()
	{
		InitPopupMenu();
		// The last menu to wake becomes Current. OnDestroy clears it only while it still points
		// here, so a newer menu is kept.
		LBPopupMenu.Current = this;

		WJSound2D.OnMuteCallback += OnMuteCallback;
	}

	private void OnDestroy()
	{
		if( LBPopupMenu.Current == this)
			LBPopupMenu.Current = null;

		WJSound2D.OnMuteCallback -= OnMuteCallback;
	}

	// Private 方法
	private GameObject AddButton(string spriteName, int depth, GameObject parent = null)
	{
		// Buttons with no given parent go directly under this object, which is where _OpenMenu,
		// _CloseMenu and RemoveButton look them up by name.
		parent = (parent == null) ? (this.gameObject) : parent;
		GameObject btn = parent.AddButton(ButtonAtlas, spriteName, depth, this, "OnButtonClick");

		// Each button gets its own Animation holding the clip as ClickAni, which OnButtonClick
		// plays. playAutomatically is off so the clip does not run on creation.
		if (ClickAnimation)
		{
			var aniTmp = btn.AddComponent<Animation>();
			aniTmp.AddClip(ClickAnimation, "ClickAni");
			aniTmp.playAutomatically = false;
		}
        return btn;
	}

	private void CreateMainButton()
	{
		m_buttonMain = AddButton(ButtonMain, ButtonDepth);
		m_buttonMainUIButton = m_buttonMain.GetComponent<UIButton>();
		m_buttonMainSprite = m_buttonMain.transform.Find(ButtonMain).gameObject;

		var sp = m_buttonMainSprite.GetComponent<UISprite>();
		m_buttonSize = new Vector2(sp.width, sp.height);

		// A zero ButtonPosition means automatic placement half a sprite plus one unit in from the
		// anchored corner. Sizes are ints, so an 81x60 sprite anchored TopRight lands at (-41,
		// -31).
		if(ButtonPosition.x == 0 && ButtonPosition.y == 0)
		{
			float x = sp.width / 2 + 1;
			float y = sp.height / 2 + 1;

			var anchor = this.GetComponent<UIAnchor>();
			switch (anchor.side)
			{
				case UIAnchor.Side.TopLeft: y = -y; break;
				case UIAnchor.Side.TopRight: x = -x; y = -y; break;
				case UIAnchor.Side.BottomLeft: break;
				case UIAnchor.Side.BottomRight: x = -x; break;
				default: break;
			}

			m_originPosition = new Vector2(x, y);
		}
		else 
		{
			m_originPosition = ButtonPosition;
		}
		
		m_buttonMain.transform.localPosition = m_originPosition;

		if (!string.IsNullOrEmpty(ButtonMainOpened))
		{
			var sprite = m_buttonMain.AddSprite(ButtonAtlas, ButtonMainOpened, ButtonDepth);
			m_buttonMainOpenedSprite = sprite.gameObject;
			m_buttonMainOpenedSprite.SetActive(false);
		}
	}

	private void CreateHorizontalOutSideButtons(ref List<string> spriteNames)
	{
		// OutSide buttons live under their own child object. The lookups in _OpenMenu and
		// _CloseMenu search only direct children, so they never reach these buttons.
		m_horizontalOutSideGo = NGUITools.AddChild(this.gameObject);
		m_horizontalOutSideGo.name = "HorizontalOutSide";
		CreateOtherButtons(ref spriteNames, true, m_horizontalOutSideGo);
		ResetHorizontalOutSideButtonsPosition(true);
	}

	protected void CreateVerticalOutSideButtons(ref List<string> spriteNames)
	{
		m_verticalOutSideGo = NGUITools.AddChild(this.gameObject);
		m_verticalOutSideGo.name = "VerticalOutSide";
		CreateOtherButtons(ref spriteNames, true, m_verticalOutSideGo);
		ResetVerticalOutSideButtonsPosition(true);
	}

	/// <summary>
	/// Creates one button per sprite name at the main origin, hidden unless isshowd is true. Depth
	/// counts down from ButtonDepth for each call, so with 500 the listed buttons get 499, 498 and
	/// so on, all below the main button.
	/// </summary>
	private void CreateOtherButtons(ref List<string> spriteNames, bool isshowd = false, GameObject parent = null)
	{
		GameObject btn;
		int depth = ButtonDepth;
		foreach (var sname in spriteNames)
		{
			depth--;
			btn = AddButton(sname, depth, parent);
			btn.transform.localPosition = m_originPosition;
			// 特殊处理
			if (sname == ButtonMusic && !string.IsNullOrEmpty(ButtonMusicMute))
			{
				m_buttonMusicSprite = btn.transform.Find(ButtonMusic).gameObject;
				m_buttonMusicMuteSprite = btn.AddSprite(ButtonAtlas, ButtonMusicMute, depth).gameObject;
				RefreshMusicButton();
			}

			btn.SetActive(isshowd);
		}
	}

	// UIButton 的事件
	void OnButtonClick()
	{
		if (ClickAudioClip)
		{
			WJSound2D.PlayEffect(ClickAudioClip, false);
		}

		if (ClickAnimation)
		{
			var ani = UIButton.current.gameObject.GetComponent<Animation>();
			if (ani)
			{
				ani.Play("ClickAni");
			}
		}
			
		// 按钮处理
		var name = UIButton.current.name;
		// The main button's ClickTarget notification comes from ToggleMenu, not from here. The
		// music button flips mute and also notifies the target.
		if (name == ButtonMain)
		{
			ToggleMenu( );
		}
		else 
		{
			if (name == ButtonMusic)
			{
				WJSound2D.Mute = !(WJSound2D.Mute);
			}

			if (ClickTarget != null && !string.IsNullOrEmpty(ClickTargetMethod))
			{
				ClickTarget.SendMessage(ClickTargetMethod, this, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// Button i ends at origin + (i+1) * mp. On TopLeft with an 80-wide sprite and spacing 10, mp.x
	/// is 90, so the first two buttons go to +90 and +180. DOKill ends any closing tween without
	/// running its OnComplete, so the button is not hidden later.
	/// </summary>
	private void _OpenMenu(ref List<string> buttonNames, Vector2 mp)
	{
		var parent = this.gameObject.transform;
		var originPosition = m_originPosition;
		for (int i = 0; i < buttonNames.Count; i++ )
		{
			originPosition.x += mp.x;
			originPosition.y += mp.y;
			var button = parent.Find(buttonNames[i]).gameObject;
			button.SetActive(true);
			button.transform.DOKill();
			button.transform.DOLocalMove(originPosition, ANIMATION_TIME)
							.SetEase(Ease.OutBack);
		}
	}

	/// <summary>
	/// Slides each named button back onto the origin, then hides it and resets its scale when the
	/// tween completes. Earlier tweens are killed first so an opening move cannot run against this
	/// one.
	/// </summary>
	private void _CloseMenu(ref List<string> buttonNames)
	{
		var parent = this.gameObject.transform;
		var originPosition = m_originPosition;
		for (int i = 0; i < buttonNames.Count; i++)
		{
			var button = parent.Find(buttonNames[i]).gameObject;
			button.transform.DOKill();
			button.transform.DOLocalMove(originPosition, ANIMATION_TIME)
				.SetEase(Ease.Linear).OnComplete(()=>{
					button.SetActive(false);
					button.transform.localScale = Vector3.one;
				});
		}
	}

	private void _OpenMenu(bool clickCallback)
	{
		float mpx = 0;
		float mpy = 0;
		float xx = m_buttonSize.x + ButtonSpace;
		float yy = m_buttonSize.y + ButtonSpace;

		// 扩展的按钮位置的修改，根据UIAnchor设置
		var anchor = this.GetComponent<UIAnchor>();
		// The anchor corner sets the fly-out direction: right or left for horizontal buttons, down
		// or up for vertical ones. For any other side nothing moves and OnOpenMenu is not raised,
		// although m_opened is already flipped.
		switch (anchor.side)
		{
		case UIAnchor.Side.TopLeft:
			mpx = xx; 
			mpy = -yy; 
			break;
		case UIAnchor.Side.TopRight:
			mpx = -xx; 
			mpy = -yy;
			break;
		case UIAnchor.Side.BottomLeft:
			mpx = xx; 
			mpy = yy; 
			break;
		case UIAnchor.Side.BottomRight:
			mpx = -xx; 
			mpy = yy; 
			break;
		default:
			return;
		}

		_OpenMenu(ref this.ButtonHorizontal, new Vector2(mpx, 0));
		_OpenMenu(ref this.ButtonVertical, new Vector2(0, mpy));

		// m_opened is already true here, so the OutSide buttons shift past the expanded rows with
		// an OutBack ease.
		ResetHorizontalOutSideButtonsPosition();
		ResetVerticalOutSideButtonsPosition();

		// 打开回调
		if (OnOpenMenu != null)
			OnOpenMenu();
	}

	private void _CloseMenu(bool clickCallback)
	{
		_CloseMenu(ref this.ButtonHorizontal);
		_CloseMenu(ref this.ButtonVertical);
		// m_opened is already false here, so the OutSide buttons slide back beside the main button
		// with a linear ease.
		ResetHorizontalOutSideButtonsPosition();
		ResetVerticalOutSideButtonsPosition();

		// 关闭回调
		if (OnCloseMenu != null)
			OnCloseMenu();
	}

	private void RefreshMusicButton()
	{
		bool mute = WJSound2D.Mute;
		if(m_buttonMusicSprite != null && m_buttonMusicMuteSprite != null)
		{
			m_buttonMusicSprite.SetActive(!mute);
			m_buttonMusicMuteSprite.SetActive(mute);
		}
	}

	//根据index返回水平按钮位置，OutSide代表了不见的水平按钮
	private Vector3 GetHorizontalOutSideButtonPosition(int index)
	{
		var anchor = this.GetComponent<UIAnchor>();
		var side = anchor.side;
		var position = m_originPosition;
		// OutSide buttons start one slot past the horizontal row, and the row counts only while
		// the menu is open. With two horizontal buttons, width 80 and spacing 10, index 0 sits 3 *
		// 90 = 270 out when open and 90 when closed. Unknown anchor sides leave it at the origin.
		int hButtonCount = (m_opened) ? this.ButtonHorizontal.Count : 0;
		float offset = (hButtonCount + 1 + index) * (m_buttonSize.x + ButtonSpace);
		switch (side)
		{
		case UIAnchor.Side.BottomLeft:
		case UIAnchor.Side.TopLeft:
			position.x += offset;
			break;
		case UIAnchor.Side.TopRight:
		case UIAnchor.Side.BottomRight:
			position.x -= offset;
			break;
		default:
			break;
		}
		return position;
	}

	//根据index返回垂直按钮位置，OutSide代表了不见的垂直按钮
	private Vector3 GetVerticalOutSideButtonPosition(int index)
	{
		var anchor = this.GetComponent<UIAnchor>();
		var side = anchor.side;
		var position = m_originPosition;
		int vButtonCount = (m_opened) ? this.ButtonVertical.Count : 0;
		float offset = (vButtonCount + 1 + index) * (m_buttonSize.y + ButtonSpace);
		switch (side)
		{
			case UIAnchor.Side.TopLeft:
			case UIAnchor.Side.TopRight:
				position.y -= offset;
				break;
			case UIAnchor.Side.BottomLeft:
			case UIAnchor.Side.BottomRight:
				position.y += offset;
				break;
			default:
				break;
		}
		return position;
	}

	//根据当前状态设置水平方向的，不可见按钮
	private void ResetHorizontalOutSideButtonsPosition(bool immediately = false)
	{
		for (int i=0; i<m_horizontalOutSideGo.transform.childCount; ++i)
		{
			var t = m_horizontalOutSideGo.transform.GetChild(i);
			t.DOKill();

			if(immediately)
			{
				t.localPosition = GetHorizontalOutSideButtonPosition(i);
			}
			else
			{
				t.DOLocalMove(GetHorizontalOutSideButtonPosition(i), ANIMATION_TIME)
					.SetEase(m_opened ? Ease.OutBack : Ease.Linear);
			}


		}
	}
	//根据当前状态设置垂直方向的，不可见按钮
	private void ResetVerticalOutSideButtonsPosition(bool immediately = false)
	{
		for (int i=0; i<m_verticalOutSideGo.transform.childCount; ++i)
		{
			var t = m_verticalOutSideGo.transform.GetChild(i);
			t.DOKill();
			if(immediately)
			{
				t.localPosition = GetVerticalOutSideButtonPosition(i);
			}
			else
			{
				t.DOLocalMove(GetVerticalOutSideButtonPosition(i), ANIMATION_TIME)
					.SetEase(m_opened ? Ease.OutBack : Ease.Linear);
			}

		}
	}

	private void OnMuteCallback(bool isMute)
	{
		RefreshMusicButton();
	}

	// Public 方法
	public void InitPopupMenu()
	{
		// Without an atlas or a main sprite name, no buttons or OutSide containers are created.
		// The main button must be built first because the other buttons use its origin and size.
		if (ButtonAtlas == null || string.IsNullOrEmpty(ButtonMain)) 
			return;

		CreateMainButton();
		CreateOtherButtons(ref this.ButtonHorizontal);
		CreateOtherButtons(ref this.ButtonVertical);
		CreateVerticalOutSideButtons(ref this.ButtonVerticalOutSide);
		CreateHorizontalOutSideButtons(ref this.ButtonHorizontalOutSide);
	}

	public void ToggleMenu(bool clickCallback = true)
	{
		// The main button stays UIButton.current for the whole toggle, so event handlers and
		// SendMessage receivers see it. current is reset to null afterwards, even when the toggle
		// started inside OnButtonClick.
		UIButton.current = m_buttonMainUIButton;

		//计算需要打开的特效是哪个
		m_opened = !m_opened;
		if (m_buttonMainOpenedSprite != null)
		{
			m_buttonMainSprite.gameObject.SetActive(!m_opened);
			m_buttonMainOpenedSprite.gameObject.SetActive(m_opened);
		}

		// 设置tween的目标是开关的哪个状态
		if (m_opened)
		{
			if (m_buttonMainOpenedSprite != null)
			{
				// NGUI hover and press tweens follow tweenTarget, so it is pointed at whichever
				// main sprite is visible.
				m_buttonMainUIButton.tweenTarget = m_buttonMainOpenedSprite.gameObject;
			}
			_OpenMenu(clickCallback);
		}
		else 
		{
			if (m_buttonMainOpenedSprite != null)
				m_buttonMainUIButton.tweenTarget = m_buttonMainSprite.gameObject;
			_CloseMenu(clickCallback);
		}

		// 按钮操作的目标回调
		if (clickCallback && ClickTarget != null && !string.IsNullOrEmpty(ClickTargetMethod))
		{
			ClickTarget.SendMessage(ClickTargetMethod, this, SendMessageOptions.DontRequireReceiver);
		}

		UIButton.current = null;
	}

	public bool IsOpened
	{
		get 
		{
			return m_opened;
		}
	}

	public void OpenMenu(bool clickCallback = true)
	{
		if(!m_opened)
			ToggleMenu(clickCallback);
	}

	public void CloseMenu(bool clickCallback = true)
	{
		if (m_opened)
			ToggleMenu(clickCallback);
	}

	/// <summary>
	/// Removes the first match from the horizontal list, or else from the vertical one, and
	/// destroys the direct child with that name. If no direct child exists, the OutSide lists are
	/// searched instead. The menu is then closed, which notifies ClickTarget if it was open.
	/// </summary>
	public void RemoveButton(string name)
	{
		int index = this.ButtonHorizontal.IndexOf(name);
		
		if (index != -1)
		{
			this.ButtonHorizontal.RemoveAt(index);
		}
		else
		{
			if ((index = this.ButtonVertical.IndexOf(name)) != -1)
				this.ButtonVertical.RemoveAt(index);
		}

		Transform ts = this.transform.Find(name);
		if(ts != null)
		{
			Destroy(ts.gameObject);
		}
		else
		{
			if((index = this.ButtonHorizontalOutSide.IndexOf(name)) != -1)
			{
				this.ButtonHorizontalOutSide.RemoveAt(index);
				ts = m_horizontalOutSideGo.transform.Find(name);
				if(ts != null) Destroy (ts.gameObject);
			}
			else if((index = this.ButtonVerticalOutSide.IndexOf(name)) != -1)
			{
				this.ButtonVerticalOutSide.RemoveAt(index);
				ts = m_verticalOutSideGo.transform.Find(name);
				if(ts != null) Destroy (ts.gameObject);
			}
		}
		this.CloseMenu();
	}

	// 设置偏移量（单位dp）
	public void SetDpOffset(Vector2 newDpOffset)
	{
		UIAnchor anchor = this.GetComponent<UIAnchor>();
		
		anchor.pixelOffset = WJUtils.Dp2Pixel(newDpOffset);
	}
	
	// 设置偏移量（单位pixel）
	public void SetPixelOffset(Vector2 newPixelOffset)
	{
		UIAnchor anchor = this.GetComponent<UIAnchor>();
		anchor.pixelOffset = newPixelOffset;
	}
	
	// 得到偏移量
	public Vector2 GetPixelOffset()
	{
		UIAnchor anchor = this.GetComponent<UIAnchor>();
		return anchor.pixelOffset;
	}
}
