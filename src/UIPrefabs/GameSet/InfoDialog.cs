/*
 * Opens an info dialog from a prefab and acts on the clicked button's name. The close button hides
 * the dialog. The other buttons hand a link, an email with the app version appended, or a rating
 * prompt to WJUtils.
 */
using UnityEngine;

public class InfoDialog : PopupBoxBase
{
	public static void ShowDialog()
	{
		GameObject dialog = Common.InstantiateDump("UI/InfoDialog", GameObject.Find("UI Root"), true);
			// The component comes with the prefab, so it is fetched with GetComponent rather than
			// added.
			InfoDialog box = dialog.GetComponent<InfoDialog>();
            box.Show();
	}

	protected override void SuperAwake() 
	{
		base.SuperAwake();
	}

	public void OnButtonClick()
	{
		string buttonName = UIButton.current.name;

		if (buttonName == "ButtonClose")
		{
			Hide();
		}
		else if (buttonName == "ButtonFacebook")
		{
			WJUtils.OpenURL("http://studio.example/t+wxhp");
		}
		else if (buttonName == "ButtonEmail")
		{
			WJUtils.SendEMail("contact@studio.example|关于琪琪和菲菲宠物好朋友!(安卓)的反馈 V" + WJUtils.GetThisAppVerName());
		}
		else if (buttonName == "ButtonRate")
		{
			WJUtils.PromptForRating(string.Empty, "If you like this game please rate it to keep free updates coming. Thanks!", "http://appstore.huawei.com/app/APP_ID", false);
		}
	}
}
