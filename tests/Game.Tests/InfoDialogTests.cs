/*
 * Checks an InfoDialog copied with Object.Instantiate. Showing it plays the popup sound, and
 * clicking its close button plays the close sound and deactivates the copy itself.
 */
using UnityEngine;
using Xunit;

[Collection("World")]
public class InfoDialogTests
{
    public InfoDialogTests()
    {
        FrameRunner.Reset();
        TouchWorld.Create();
    }

    // 预制体里关闭按钮的 onClick 指着预制体自己的 InfoDialog; Instantiate 出来的副本点关闭, 关的是副本自己
    [Fact]
    public void AnInstantiatedDialogClosesItselfWithItsOwnButton()
    {
        GameObject prefab = new GameObject("InfoDialog");
        // Keeping the prefab inactive leaves the copy as the only active dialog when the close
        // button is pressed.
        prefab.SetActive(false);
        TouchWorld.Add<UIWidget>(prefab, "content");
        TouchWorld.Add<UISprite>(prefab, "mask");
        InfoDialog dialog = prefab.AddComponent<InfoDialog>();
        TouchWorld.Button(prefab, "content/ButtonClose", new Vector2(100f, 0f)).onClick.Add(new EventDelegate(dialog, "OnButtonClick"));

        GameObject copy = Object.Instantiate(prefab);
        copy.SetActive(true);
        // After Show, the popup sound has played, and the copy is still active 1 s later.
        copy.GetComponent<InfoDialog>().Show();
        Assert.True(Common.IsPlaySoundEffect("Common:popup"));
        FrameRunner.Run(1f);
        Assert.True(copy.activeSelf);

        // A drag with a single point acts as a tap on the close button at (100, 0); within 1 s the
        // copy goes inactive.
        TouchWorld.Drag(new Vector2(100f, 0f));
        Assert.True(Common.IsPlaySoundEffect("Common:close"));
        FrameRunner.Run(1f);
        Assert.False(copy.activeSelf);
    }
}
