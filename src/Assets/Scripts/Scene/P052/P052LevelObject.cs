/*
 * Represents one draggable gift box whose number, taken from the trailing digits of its object
 * name, is the level or progress needed to earn it. It keeps its first-run flag, position, visual
 * state and panel order in PlayerPrefs under keys built from that number, so boxes hold their
 * layout between visits. On a first run Start seeds the saved values from the scene layout, reads
 * them back, and hooks touch, drag and release outside the P051 game. Each touch steps a state
 * from 1 to 5 that decides which child parts show, and notifies the owner through OnTouchOnce.
 */
using UnityEngine;

public class P052LevelObject : MonoBehaviour {

	public static readonly string s_utilKey = "P052LevelObject";
	public static readonly string s_frist = "Frist" ;
	public static readonly string s_xKey = "PosX";
	public static readonly string s_yKey = "PosY";
	public static readonly string s_stateKey = "state";
	public static readonly string s_order = "order";

	public delegate void EventTouchOnce(P052LevelObject sender);
	/// <summary>
	/// Raised on every touch begin, earned or not; P052 uses it to bring the touched box to the
	/// front.
	/// </summary>
	public EventTouchOnce OnTouchOnce;

	protected GameObject m_flower;
	protected GameObject m_side;
	protected GameObject m_corver;
	protected GameObject m_front;
	protected GameObject m_gift1;
	protected GameObject m_gift2;
	protected GameObject m_back;
	protected GameObject m_shadow;
	protected GameObject m_carpet;

	/// <summary>
	/// 0 means not earned and shows only the shadow; 1 to 4 cycle the box visuals; 5 shows only the
	/// second gift until a timed exit back to 1.
	/// </summary>
	protected int m_state;
	protected int m_tag;
	/// <summary>
	/// Time spent in state 5, counted in Update with unscaled time so a zero timeScale does not
	/// freeze it.
	/// </summary>
	protected float m_status5Time;
	/// <summary>
	/// m_reduceTime counts unscaled time in state 5 only after the first touch there sets
	/// m_touchReduceOpen; m_touchReduceTime grows by 0.2 per touch, up to 1.
	/// </summary>
	protected float m_reduceTime;
	protected float m_touchReduceTime;
	protected bool m_touchReduceOpen;
	/// <summary>
	/// Offset added to every sorting order applied by SetPanelOrder; it is 0 by default and 101
	/// when the box is shown over a scene other than P051 or P052.
	/// </summary>
	protected int m_order;
	/// <summary>
	/// Nonzero until the saved values are first seeded; reads as 1 when nothing is stored.
	/// </summary>
	protected int m_frist = 1;
	protected Vector3 m_startPos = Vector3.zero;

	public int Tag {
		get { return m_tag; }
		set { m_tag = value; }
	}

	protected int State {
		get { return m_state; }
		set { m_state = value; }
	}

	public GameObject Carpet {
		get { return m_carpet; }
		set { m_carpet = value; }
	}

	void Awake() {
		// If the name yields no number, int.Parse throws.
		string tag = GameUtils.GetStringLastNumber(gameObject.name);
		this.m_tag = int.Parse(tag);
		m_flower = WJUtils.FindGameObjectByName(gameObject, "zflower");
		m_side = WJUtils.FindGameObjectByName(gameObject, "side");
		m_corver = WJUtils.FindGameObjectByName(gameObject, "cover");
		m_front = WJUtils.FindGameObjectByName(gameObject, "front");
		m_gift1 = WJUtils.FindGameObjectByName(gameObject, "gift_show1");
		m_gift2 = WJUtils.FindGameObjectByName(gameObject, "gift_show2");
		m_back = WJUtils.FindGameObjectByName(gameObject, "back");
		m_shadow = WJUtils.FindGameObjectByName(gameObject, "shadow");
	}

	// Use this for initialization
	void Start () {

		var currScene = PBaseScene.GetPBaseScene();
		if (currScene && currScene.GetPageNumOutSide() != PageNumber.P051 && currScene.GetPageNumOutSide() != PageNumber.P052) {
			var panel = GetComponent<UIPanel>();
			if (panel) {
                panel.sortingLayerName = "CoinBox_LevelBox";
                m_order = 101;
                panel.depth = 200;
			}
		}



		// Order matters here. On a first run outside the P051 game, the current layout is written,
		// the flag is cleared, and ReadAll then reads those same values back. Inside the P051
		// game, a box that was never seeded keeps its scene layout and nothing is saved.
		ReadFrist();
		if (PBaseScene.IsGame(PageNumber.P051) == false) {
			if (IsFrist()) {
				WriteAll();
			}
			WriteFirst(0);
		}
		if (IsFrist() == false) {
			ReadAll();
		}

		if (PBaseScene.IsGame(PageNumber.P051) == false) {
			// Touch, drag and release are hooked only outside the P051 game, so boxes there are
			// display-only.
			var eventDelegate = gameObject.AddComponent<NGUIEventDelegate>();
			eventDelegate.OnTouchBegin += OnTouchAble;
			eventDelegate.OnMoving += OnMoving;
			eventDelegate.OnTouchEnd += OnTouchEnd;
		}

		// Covers boxes that skipped ReadAll, switching a newly earned box from the locked look to
		// state 1 without sound.
		if (IsGet() && m_state == 0) {
			ChangeState(1, false);
		}
	}
	
	void Update () {
		if (m_state == 5) {
			m_status5Time += Time.unscaledDeltaTime;
			if (m_touchReduceOpen) {
				m_reduceTime += Time.unscaledDeltaTime;
			}
		}
	}

	protected string GetPlayerPrefsKey(string key) {
		// Example: tag 3 and key PosX give P052LevelObject03_PosX.
		return s_utilKey + string.Format("{0:D2}", m_tag) + "_" + key;
	}

	protected void ReadFrist() {
		m_frist = PlayerPrefs.GetInt(GetPlayerPrefsKey(s_frist), 1);
		// -1 means no order was saved; the panel's current sorting order is then applied and saved
		// instead.
		int order = PlayerPrefs.GetInt(GetPlayerPrefsKey(s_order), -1);

		if (order == -1) {
			var panel = GetComponent<UIPanel>();
			if (panel) {
				SetPanelOrder(panel.sortingOrder);
			}
		} else {
			var panel = GetComponent<UIPanel>();
			if (panel) {
				SetPanelOrder(order);
			}
		}
	}

	protected void WriteFirst(int i = 0) {
		if (i != m_frist) {
			m_frist = i;
			PlayerPrefs.SetInt(GetPlayerPrefsKey(s_frist), m_frist);
		}
	}

	protected bool IsFrist() {
		return m_frist != 0;
	}

	protected void ReadAll() {
		// Missing values read as 0, and a missing state reads as 0.
		float x = PlayerPrefs.GetFloat(GetPlayerPrefsKey(s_xKey), 0);
		float y = PlayerPrefs.GetFloat(GetPlayerPrefsKey(s_yKey), 0);
		m_state = PlayerPrefs.GetInt(GetPlayerPrefsKey(s_stateKey), 0);

		Vector3 vec = new Vector3(x, y, 1);
		Vector3 scale = Vector3.one;
		// With a carpet assigned, the stored values are carpet-relative and are scaled and
		// converted to world space; without one they are used directly as world x and y. Only x
		// and y change; the transform keeps its z.
		if (m_carpet) {
			Vector3 size = (Vector3)GameUtils.VectorMulVector1st(P052.s_carpetWidgetSize, P052.s_carpetScale);
			scale = GameUtils.Widget2Scale(m_carpet, size);
            vec = (Vector3)GameUtils.VectorMulVector1st(scale, vec);
			vec = GameUtils.Location2World(m_carpet, vec);
		}

		transform.position = GameUtils.OnlySetVectorXY(vec.x, vec.y, transform.position);

		// With i = 0, a stored state of 1 to 4 is kept and only redrawn, and an unearned box is
		// forced to 0.
		if (IsGet() && m_state == 0) {
			ChangeState(1, false);
		} else {
			ChangeState(0, false);
		}
	}

	protected void WriteAll() {
		WritePostion();
		WriteState();
	}

	protected void WritePostion() {	
		Vector3 vec = transform.position;
		Vector3 scale = Vector3.one;
		// Mirrors ReadAll: the world position is converted to carpet space and combined with the
		// carpet scale before saving.
		if (m_carpet) {
			Vector3 size = (Vector3)GameUtils.VectorMulVector1st(P052.s_carpetWidgetSize, P052.s_carpetScale);
			scale = GameUtils.Widget2Scale(m_carpet, size);
            vec = GameUtils.World2Location(m_carpet, vec);
            vec = (Vector3)GameUtils.VectorMulVector1st(vec, scale);
		}
		PlayerPrefs.SetFloat(GetPlayerPrefsKey(s_xKey), vec.x);
		PlayerPrefs.SetFloat(GetPlayerPrefsKey(s_yKey), vec.y);
	}

	protected void WriteState() {
		PlayerPrefs.SetInt(GetPlayerPrefsKey(s_stateKey), m_state);
	}

	public bool IsGet() {
		// A box counts as earned when the current level or progress is at least its tag, so tag 3
		// is earned at 3 or more.
		if ((int)Singleton<GameData>.Instance.GetLevelOrProgress() >= m_tag ) { 
			return true;	
		}
		return false;
	}

	protected void ChangeState(int i = 1, bool voice = true) {
		int oldState = m_state;
		// An unearned box always falls back to state 0 and plays the locked sound when voiced.
		if (IsGet() == false) {
			if (voice) {
				Common.PlaySoundEffect("P052:duang"); 
			}
			m_state = 0;
		} else {
			if (voice) {
				UtilSound.Button();
			}

			int levelbBoxState = m_state;
			// Leaving state 5: after 10 seconds there, any touch returns to 1. Sooner, each touch
			// adds 0.2 (capped at 1) and starts the clock in m_reduceTime, and state 1 comes once
			// clock plus bonus reaches 3. Example: after five quick touches the bonus is 1, so any
			// touch once the clock reaches 2 returns to 1.
			if (m_state == 5) {
				if (m_status5Time >= 10) {
					m_state = 1;
					m_status5Time = 0;
					m_touchReduceTime = 0;
					m_touchReduceOpen = false;
					m_reduceTime = 0;
				} else {
					m_touchReduceOpen = true;
					m_touchReduceTime += 0.2f;
					if (m_touchReduceTime > 1) {
						m_touchReduceTime = 1;
					}

					if (m_reduceTime + m_touchReduceTime >= 3) {
						m_state = 1;
						m_status5Time = 0;
						m_touchReduceTime = 0;
						m_touchReduceOpen = false;
						m_reduceTime = 0;
					}
				}
			} else {
				// Outside state 5 the step wraps past 5 back to 1, never to 0.
				m_state += i;
				if (m_state > 5) {
					m_state = 1;
				}
			}

			// Entering state 5 from 4 resets all of its timers, so each stay starts from zero.
			if (levelbBoxState == 4 && m_state == 5) {
				m_status5Time = 0;
				m_touchReduceTime = 0;
				m_touchReduceOpen = false;
				m_reduceTime = 0;
			}
		}


		// State is saved only when it actually changes.
		if (oldState != m_state) {
			WriteState();
		}

		// Each state shows a fixed set of child parts, so every part looked up in Awake must exist
		// or SetActive throws.
		if (m_state == 0) {
			m_flower.SetActive(false);
			m_side.SetActive(false);
			m_corver.SetActive(false);
			m_front.SetActive(false);
			m_gift1.SetActive(false);
			m_gift2.SetActive(false);
			m_back.SetActive(false);
			m_shadow.SetActive(true);
		} else if (m_state == 1) {
			m_flower.SetActive(true);
			m_side.SetActive(false);
			m_corver.SetActive(true);
			m_front.SetActive(true);
			m_gift1.SetActive(false);
			m_gift2.SetActive(false);
			m_back.SetActive(true);
			m_shadow.SetActive(false);
		} else if (m_state == 2) {
			m_flower.SetActive(false);
			m_side.SetActive(true);
			m_corver.SetActive(true);
			m_front.SetActive(true);
			m_gift1.SetActive(false);
			m_gift2.SetActive(false);
			m_back.SetActive(true);
			m_shadow.SetActive(false);
		} else if (m_state == 3) {
			m_flower.SetActive(false);
			m_side.SetActive(false);
			m_corver.SetActive(false);
			m_front.SetActive(true);
			m_gift1.SetActive(true);
			m_gift2.SetActive(false);
			m_back.SetActive(true);
			m_shadow.SetActive(false);
		} else if (m_state == 4) {
			m_flower.SetActive(false);
			m_side.SetActive(false);
			m_corver.SetActive(false);
			m_front.SetActive(true);
			m_gift1.SetActive(false);
			m_gift2.SetActive(true);
			m_back.SetActive(true);
			m_shadow.SetActive(false);
		} else if (m_state == 5) {
			m_flower.SetActive(false);
			m_side.SetActive(false);
			m_corver.SetActive(false);
			m_front.SetActive(false);
			m_gift1.SetActive(false);
			m_gift2.SetActive(true);
			m_back.SetActive(false);
			m_shadow.SetActive(false);
		}
	}

	protected void OnTouchAble(NGUIEventDelegate sender) {
		// Every touch advances the state and notifies the owner, even for a locked box, whose
		// state stays 0.
		ChangeState(1);
		if (OnTouchOnce != null) {
			OnTouchOnce(this);
		}

		// The start position lets OnTouchEnd skip saving when the box was only tapped.
		this.m_startPos = this.gameObject.transform.localPosition;
	}

	protected void OnMoving(NGUIEventDelegate sender) {
		if (!IsGet()) {
			return;
		}
		Vector2 pos = sender.NguiOffsetPos;
		// Locked boxes cannot be dragged; the drag offset moves only x and y of the local
		// position.
		transform.localPosition = GameUtils.OnlyAddXYTransform(pos.x, pos.y, gameObject);
	}

	protected void OnTouchEnd(NGUIEventDelegate sender) {
		if (this.gameObject.transform.localPosition != m_startPos) {
			WritePostion();
		}
	}

	public void SetPanelOrder(int i = -1) {
		// -1 is a no-op sentinel.
		if (i == -1) {
			return;
		}

		var panel = GetComponent<UIPanel>();
		// The saved value excludes m_order, so the offset is added again each time the order is
		// loaded.
		panel.sortingOrder = i + m_order;
		PlayerPrefs.SetInt(GetPlayerPrefsKey(s_order), i);
	}
}
