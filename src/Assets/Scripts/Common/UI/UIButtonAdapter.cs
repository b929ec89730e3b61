/*
 * Sets the four state colors of a UIButton on the same GameObject during Awake, chosen by
 * m_colorType: Global applies the shared static colors, Custom applies the inspector fields, and
 * Default leaves the button's own colors untouched.
 */
using UnityEngine;

public class UIButtonAdapter : MonoBehaviour
{
    protected static readonly Color s_normal  = Color.white;
    protected static readonly Color s_hover   = Color.white;
    protected static readonly Color s_pressed = Color.white;
    /// <summary>
    /// Mid grey, each channel 128/255 ≈ 0.502, used only as the Global disabled color.
    /// </summary>
    protected static readonly Color s_disable = new Color(128f / 255f, 128f / 255f, 128f / 255f);
    public enum ColorType
    {
        Default,
        Global,
        Custom,
    }
    protected UIButton m_button;
    public ColorType m_colorType    = ColorType.Global;
    public Color m_normal   = Color.white;
    public Color m_hover    = Color.white;
    public Color m_pressed  = Color.white;
    public Color m_disable  = Color.white;

    private void Awake()
    {
        // SuperAwake is protected, so a subclass that defines its own Awake can run the same setup
        // by calling it.
        SuperAwake();
    }
    /////////////////////////////////////////////////////////////////////
    // protected function
    /////////////////////////////////////////////////////////////////////
    protected void SuperAwake()
    {
        // Null if the object has no UIButton; SetColor then does nothing.
        m_button = gameObject.GetComponent<UIButton>();

        switch (m_colorType)
        {
            case ColorType.Global:
                {
                    SetColor(s_normal, s_hover, s_pressed, s_disable);
                } break;
            case ColorType.Custom:
                {
                    SetColor(m_normal, m_hover, m_pressed, m_disable);
                } break;
            default:
                {
                } break;
        }
    }
    /////////////////////////////////////////////////////////////////////
    // private function
    /////////////////////////////////////////////////////////////////////
    void Start()
    {

    }
    void Update()
    {

    }
    /// <summary>
    /// Public, so colors can also be changed after Awake; without a cached button the call has no
    /// effect.
    /// </summary>
    public void SetColor(Color normal, Color hover, Color pressed, Color disable)
    {
        if (m_button)
        {
            m_button.defaultColor = normal;
            m_button.hover = hover;
            m_button.pressed = pressed;
            m_button.disabledColor = disable;
        }
    }
}
