/*
 * Handles the snapshot panel's buttons by branching on the name of the button that raised the
 * click. The share, email and album buttons each play a click sound and act on the last saved
 * screenshot. The close button plays a close sound and raises OnClickClose for whoever subscribed.
 */
using UnityEngine;

public class Snapshot : MonoBehaviour {
    public delegate void EventClose();
    public event EventClose OnClickClose;


    // ------------------------------------------------------------------------------------
    void OnSnapshotButtonClick() {
        // The branch is chosen by the clicked button's GameObject name, so renaming a button in
        // the scene silently disconnects it; any unmatched name does nothing.
        string name = UIButton.current.name;

        if (name == "ButtonShare") {
            Common.PlaySoundEffect("Common:button");
            WJUtils.SharePhoto(WJUtils.SaveLastScreenshot(false), string.Empty, "YOUR_SHARE_APP_ID");

        } else if (name == "ButtonEmail") {
            Common.PlaySoundEffect("Common:button");
            WJUtils.SendEMail("|琪琪和菲菲宠物好朋友!|找到一个很好玩的儿童游戏，赶快下载下来玩玩吧!\n\n 这是下载地址: http://appstore.huawei.com/app/CYOUR_APP_ID|"
                                  + WJUtils.SaveLastScreenshot(false));

        } else if (name == "ButtonPhotos") {
            Common.PlaySoundEffect("Common:button");
            WJUtils.SaveLastScreenshotToSystemAlbum("KikiFifiPetFriends");

        } else if (name == "ButtonClose") {
            Common.PlaySoundEffect("Common:close");
            // With no subscribers the event is null, so closing then only plays the sound.
            if (OnClickClose != null) {
                OnClickClose();
            }
        }
    }
}
