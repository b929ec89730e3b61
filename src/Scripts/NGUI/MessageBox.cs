/*
 * Shows a message box built from a prefab. Its visible buttons are chosen by a bit mask of Result
 * values, and each click hides the box before reporting its Result through OnCallback.
 */
using UnityEngine;

public class MessageBox : PopupBoxBase
{
    /// <summary>
    /// Each value is a single bit so values can be OR-ed into MsgBoxFlag. All is 1 | 2 | 4 = 7, and
    /// Popup's default of Yes | No is 3.
    /// </summary>
    public enum Result
    {
        Yes	            = 1,
        No              = 2,
        OK		        = 4,
        All		        = 7
    }

    public delegate void EventMessageBoxCallback(Result result);

    protected UILabel mLabelText;
    protected UIButton mButtonYes;
    protected UIButton mButtonNo;
    protected UIButton mButtonOK;

    public EventMessageBoxCallback OnCallback;
    public int MsgBoxFlag = (int)Result.Yes;
    public string Text = string.Empty;

    public static MessageBox Popup(string text, int msgboxFlag = (int)(Result.Yes | Result.No), EventMessageBoxCallback callback = null, string prefabPath = "UI/MessageBox")
    {
        GameObject prefabInstance = WJUtils.InstantiatePrefab(prefabPath, GameObject.Find("UI Root"));
        MessageBox msgbox = prefabInstance.AddComponent<MessageBox>();
        // These fields are set after Show. SuperStart reads MsgBoxFlag and Text only once, so
        // values assigned after it runs do not change the box.
        msgbox.Show();
        msgbox.MsgBoxFlag = msgboxFlag;
        msgbox.OnCallback = callback;
        msgbox.Text = text;
        return msgbox;
    }

    override protected void SuperStart()
    {
        base.SuperStart();

        mLabelText = this.gameObject.FindComponent<UILabel>("Description");
        mButtonYes = this.gameObject.FindComponent<UIButton>("Yes");
        mButtonNo = this.gameObject.FindComponent<UIButton>("No");
        mButtonOK = this.gameObject.FindComponent<UIButton>("Ok");

        // EventDelegate binds the handlers by method name, so renaming the OnClick methods unhooks
        // the buttons.
        mButtonOK.onClick.Add(new EventDelegate(this, "OnClickOk"));
        mButtonNo.onClick.Add(new EventDelegate(this, "OnClickNo"));
        mButtonYes.onClick.Add(new EventDelegate(this, "OnClickYes"));

        mButtonNo.gameObject.SetActive((MsgBoxFlag & (int)Result.No) != 0);
        mButtonOK.gameObject.SetActive((MsgBoxFlag & (int)Result.OK) != 0);
        mButtonYes.gameObject.SetActive((MsgBoxFlag & (int)Result.Yes) != 0);

        mLabelText.text = Text;
    }

    private void OnClickOk()
    {
        Hide();
        if (OnCallback != null)
            OnCallback(Result.OK);
    }

    private void OnClickYes()
    {
        Hide();
        if (OnCallback != null)
            OnCallback(Result.Yes);
    }

    private void OnClickNo()
    {
        Hide();
        if (OnCallback != null)
            OnCallback(Result.No);
    }
}
