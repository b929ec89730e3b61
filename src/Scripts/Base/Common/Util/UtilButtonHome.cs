/*
 * Hooks the GameObject's UIButton so a click plays the button sound and then, unless the current
 * PBaseScene handles it through OnHomeButtonClicked, disables scene touch and changes screen to
 * reach PageNumber.P051 through LoadingScene. When OnlyCanPressOnce is set, a press counter allows
 * only one press to get through.
 */
using UnityEngine;

public class UtilButtonHome : MonoBehaviour {

	protected int m_pressCount = 0;
	protected bool m_onlyCanPressOnce = true;
	public bool OnlyCanPressOnce
	{
		set { m_onlyCanPressOnce = value; }
		get { return m_onlyCanPressOnce; }
	}

	void Awake()
	{
		SuperAwake();
	}

	protected virtual void SuperAwake()
	{
		UIButton button = gameObject.GetComponent<UIButton>();
		if (button)
		{
			button.onClick.Add(new EventDelegate(delegate()
			{
				UtilSound.Button();
				// The sound still plays for ignored presses. The counter only rises once a scene
				// exists, so a press with no scene doesn't use up the single allowed press.
				if (m_onlyCanPressOnce && m_pressCount > 0) return;

                PBaseScene pscene = PBaseScene.GetPBaseScene();
                if (!pscene) return;

                m_pressCount ++;
                if (pscene.OnHomeButtonClicked(this)) return;

                PageNumber pn = pscene.GetPageNumOutSide();
                if (pn == PageNumber.P051)
                {
                    PBaseScene.SetSceneTouchEnableOutSide(false, null);
                    pscene.ChangeScreen((()=>{
                        pscene.GotoScene(PageNumber.P051, "LoadingScene");
                    }), 0, false);
                }
                else
                {
                    PBaseScene.SetSceneTouchEnableOutSide(false, null);
                    pscene.ChangeScreen((() =>
                    {
                        pscene.GotoScene(PageNumber.P051, "LoadingScene");
                    }), 0, false);
                }
			}));
		}
	}

	// Use this for initialization
	void Start () {
		SuperStart();
	}

	protected virtual void SuperStart()
	{
	}
}
