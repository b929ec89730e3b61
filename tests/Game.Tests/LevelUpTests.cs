/*
 * Checks the LevelUp popup shown under a UI Root's Screen_Center. While shown, it pauses the game
 * (timeScale 0) and disables the scene's touchable rock. Collecting the reward restores time, and
 * closing re-enables the rock.
 */
using UnityEngine;
using Xunit;

[Collection("World")]
public class LevelUpTests
{
    public LevelUpTests()
    {
        FrameRunner.Reset();
    }

    // 升级弹窗(预制体 Prefab/LevelUp 的节点)出现在 UI Root/Screen_Center 下; 场景的 Others 下有一块能点的石头
    static LevelUp ShowLevelUp(out BoxCollider rock)
    {
        GameObject root = new GameObject("UI Root");
        Camera cam = TouchWorld.Create();
        cam.name = "Camera";
        cam.transform.SetParent(root.transform, false);
        GameObject center = TouchWorld.Add<Transform>(root, "Screen_Center").gameObject;
        rock = TouchWorld.Add<BoxCollider>(center, "Others/rock");
        GameObject popup = new GameObject("LevelUp(Clone)");
        popup.transform.SetParent(center.transform, false);
        TouchWorld.Add<UIWidget>(popup, "content");
        TouchWorld.Add<UISprite>(popup, "mask");
        TouchWorld.Add<UITexture>(popup, "content/LevelUp");
        TouchWorld.Add<UILabel>(popup, "content/Star/LevelLabel");
        TouchWorld.Button(popup, "content/Close", new Vector2(300f, 300f));
        TouchWorld.Button(popup, "content/CollectRewardButton", new Vector2(0f, -200f));
        LevelUp levelUp = popup.AddComponent<LevelUp>();
        popup.SetActive(true);
        FrameRunner.Run(1.5f);
        return levelUp;
    }

    [Fact]
    public void CollectingTheRewardLetsTheGameRunAgain()
    {
        BoxCollider rock;
        ShowLevelUp(out rock);
        // The shown popup leaves the game paused.
        Assert.Equal(0f, Time.timeScale);

        // Tapping the reward button restores normal time at once, with no frames run after the
        // tap.
        TouchWorld.Drag(new Vector2(0f, -200f));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ClosingGivesTheSceneItsTouchesBack()
    {
        BoxCollider rock;
        ShowLevelUp(out rock);
        // While the popup is up, the rock's collider is off, so the scene behind cannot be
        // touched.
        Assert.False(rock.enabled);

        TouchWorld.Drag(new Vector2(300f, 300f));
        // One second after tapping close, the rock's collider is back on.
        FrameRunner.Run(1f);
        Assert.True(rock.enabled);
    }
}
