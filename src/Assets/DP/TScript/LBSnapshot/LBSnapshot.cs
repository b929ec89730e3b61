/*
 * Shows a captured Texture2D in a popup panel with a dimmed mask behind it, and forwards clicks on
 * the popup's buttons. Awake caches the child transforms, hides the mask and background, records
 * the largest size the picture may take, and wires each child whose name starts with "Button" to
 * OnButtonClick. ShowSnapshot stretches the background sideways to match the picture's aspect
 * ratio and counter-scales the buttons so their shape holds, while CloseSnapshot hides everything
 * again. The static Current gives other code the live instance.
 */
using UnityEngine;

[RequireComponent (typeof(UIPanel)), RequireComponent (typeof(UIAnchor))]
public class LBSnapshot : MonoBehaviour {
    /// <summary>
    /// Set in Awake and cleared in OnDestroy only while it still points to this instance, so
    /// destroying an older instance does not unset a newer one.
    /// </summary>
    public static LBSnapshot Current = null;
    public GameObject ButtonClickTarget;
    public string ButtonClickTargetMethod;
    public AudioClip ButtonClickAudioClip;
    Transform m_snapshotBgTransform;
    Transform m_snapshotTransform;
    UITexture m_snapshotUITexture;
    /// <summary>
    /// Size of the box the picture fits into, with the texture's authored scale folded in: width
    /// 400 at localScale.x 1.5 is stored as 600, truncated to int.
    /// </summary>
    int m_textureMaxWidth;
    int m_textureMaxHeight;
    Vector3 m_snapshotBgDefaultScale;
    GameObject m_maskSprite;


    // ------------------------------------------------------------------------------------
    void Awake() {
        m_maskSprite = base.transform.Find("MaskTexture").gameObject;
        m_maskSprite.SetActive(false);
        m_maskSprite.GetComponent<UISprite>().alpha = 0.01f;

        m_snapshotBgTransform = base.transform.Find("SnapshotBg");
        m_snapshotBgTransform.gameObject.SetActive(false);
        m_snapshotBgDefaultScale = m_snapshotBgTransform.localScale;

        m_snapshotTransform = base.transform.Find("SnapshotBg/SnapshotTexture");
        m_snapshotUITexture = m_snapshotTransform.GetComponent<UITexture>();
        // The authored scale is folded in here because ShowSnapshot resets that scale to one and
        // sets width and height directly.
        m_textureMaxWidth = (int)(m_snapshotUITexture.width * m_snapshotTransform.localScale.x);
        m_textureMaxHeight = (int)(m_snapshotUITexture.height * m_snapshotTransform.localScale.y);

        foreach (Transform child in m_snapshotBgTransform) {
            if (child.gameObject.name.StartsWith("Button"))
                child.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnButtonClick));
        }

        Current = this;
    }


    // ------------------------------------------------------------------------------------
    void OnDestroy() {
        if (Current == this) {
            Current = null;
        }
    }


    // ------------------------------------------------------------------------------------
    void OnButtonClick() {
        // UIButton.current is the button whose onClick is running, so its name selects the action.
        string name = UIButton.current.name;
        // Closing happens here, but the name is still passed on to the target below, so the target
        // also sees "ButtonClose".
        if (name == "ButtonClose") {
            CloseSnapshot();
        }

        if (ButtonClickAudioClip != null) {
            WJSound2D.PlayEffect(ButtonClickAudioClip);
        }

        if (ButtonClickTarget != null && !string.IsNullOrEmpty(ButtonClickTargetMethod)) {
            // DontRequireReceiver keeps a missing method on the target from raising an error.
            ButtonClickTarget.SendMessage(ButtonClickTargetMethod, name, SendMessageOptions.DontRequireReceiver);
        }
    }


    // ------------------------------------------------------------------------------------
    void SetSnapshotVisible() {
        m_maskSprite.SetActive(true);
        // The mask is shown at 0.3 alpha while the picture is up; CloseSnapshot returns it to the
        // hidden value of 0.01.
        m_maskSprite.GetComponent<UISprite>().alpha = 0.3f;
        m_snapshotBgTransform.gameObject.SetActive(true);
    }


    // ------------------------------------------------------------------------------------
    public void ShowSnapshot(Texture2D texture) {
        m_snapshotUITexture.mainTexture = texture;
        m_snapshotUITexture.width = m_textureMaxWidth;
        m_snapshotUITexture.height = m_textureMaxHeight;
        m_snapshotTransform.localScale = Vector3.one;

        Vector3 snapshotBgScale = m_snapshotBgDefaultScale;
        // Example: a 1280x720 texture gives 1.778, a 600x450 box gives 1.333, so the background's
        // x scale becomes 1.333 and widens to the picture's ratio; z keeps the default scale's
        // value.
        float texScale = (float)texture.width / (float)texture.height;
        float uiTexScale = (float)m_textureMaxWidth / (float)m_textureMaxHeight;
        float snapshotScale = texScale / uiTexScale;
        snapshotBgScale.x = snapshotScale;
        snapshotBgScale.y = 1;  // one is not changed because its scale origin
        m_snapshotBgTransform.localScale = snapshotBgScale;

        Vector3 buttonScale = Vector3.one;
        foreach (Transform child in m_snapshotBgTransform) {
            if (child.gameObject.name.StartsWith("Button")) {
                // Buttons take the inverse x scale, 1 / 1.333 = 0.75, so their overall width stays
                // at 1 under the stretched parent.
                buttonScale.x = 1 / snapshotBgScale.x;
                buttonScale.y = 1;  // one is not changed because its scale origin
                child.localScale = buttonScale;
            }
        }

        m_maskSprite.SetActive(true);
        SetSnapshotVisible();
    }


    // ------------------------------------------------------------------------------------
    public void CloseSnapshot() {
        m_maskSprite.SetActive(false);
        m_maskSprite.GetComponent<UISprite>().alpha = 0.01f;
        m_snapshotBgTransform.gameObject.SetActive(false);
    }
}
