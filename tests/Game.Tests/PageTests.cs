/*
 * Checks PBaseScene's page-level rules with TestPage, a page whose number is the static s_next as
 * it stood when the page was created. It covers scene names for pages, replaced pages and None,
 * and which page counts as the open game. It also covers scene loading through LoadingScene, the
 * house and litter counters, the daily sign-in, and level boxes that open with experience.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// 测试用的页面: 页码在醒来前设好; 场景里的预制体(引擎资源)不在, 只建事件遮罩
public class TestPage : PBaseScene
{
    public static PageNumber s_next = PageNumber.P050;
    /// <summary>
    /// The field initialiser copies s_next when the component is created, so s_next must be set
    /// first; Create does that in the right order.
    /// </summary>
    private PageNumber mPage = s_next;

    protected override PageNumber GetPageNum() { return mPage; }
    protected override void SuperAwake() { AutoInitEventMask(); }
    protected override void SuperStart() { }

    /// <summary>
    /// Sets the page number and then adds the page to a new GameObject with the given name, so
    /// several pages can exist side by side.
    /// </summary>
    public static TestPage Create(PageNumber page, string name = "PBase")
    {
        s_next = page;
        return new GameObject(name).AddComponent<TestPage>();
    }
}

[Collection("World")]
public class PageTests
{
    public PageTests()
    {
        FrameRunner.Reset();
        PlayerPrefs.DeleteAll();
        // Every test here gets a WJApplication object on top of the reset time and cleared
        // PlayerPrefs.
        new GameObject("WJApplication").AddComponent<WJApplication>();
    }

    [Fact]
    public void PagesHaveTheirScenesAndReplacedPagesTakeTheSceneTheyStandFor()
    {
        Assert.Equal("p050", PBaseScene.GetSceneName(PageNumber.P050));
        Assert.Equal("p051_scene", PBaseScene.GetSceneName(PageNumber.P051));
        // P014 and P009 load scenes named for other pages, and None falls back to p051_scene.
        // GetGoToPageNumber still leaves P014 as P014.
        Assert.Equal("p006_kiki", PBaseScene.GetSceneName(PageNumber.P014));
        Assert.Equal("p003_nail_fifi", PBaseScene.GetSceneName(PageNumber.P009));
        Assert.Equal("p020_005_kiki", PBaseScene.GetSceneName(PageNumber.P020_005kiki));
        Assert.Equal("p051_scene", PBaseScene.GetSceneName(PageNumber.None));
        Assert.Equal(PageNumber.P014, PBaseScene.GetGoToPageNumber(PageNumber.P014));
    }

    [Fact]
    public void IsGameAnswersForThePageThatIsOpen()
    {
        // With a P003 page open, IsGame is true for P003 and false for P050.
        TestPage.Create(PageNumber.P003);
        Assert.True(PBaseScene.IsGame(PageNumber.P003));
        Assert.False(PBaseScene.IsGame(PageNumber.P050));
    }

    [Fact]
    public void GotoSceneLoadsTheLoadingSceneAndThenThePagesScene()
    {
        List<string> loads = new List<string>();
        // Records each loaded scene name, and when LoadingScene loads, builds its content: a
        // Widget child, LoadingFade01 and LoadingScene.
        System.Action<Scene, LoadSceneMode> record = (scene, mode) =>
        {
            loads.Add(scene.name);
            if (scene.name == "LoadingScene")
            {
                // the loading scene's content, as the engine would load it
                GameObject loading = new GameObject("LoadingScene");
                NGUITools.AddChild<UIWidget>(loading).name = "Widget";
                loading.AddComponent<LoadingFade01>();
                loading.AddComponent<LoadingScene>();
            }
        };
        SceneManager.sceneLoaded += record;
        try
        {
            TestPage page = TestPage.Create(PageNumber.P050);
            page.GotoScene(PageNumber.P014);
            // IsLoading becomes true as soon as GotoScene is called.
            Assert.True(LoadingScene.IsLoading);
            FrameRunner.Run(4f);
        }
        finally
        {
            // Unsubscribing in finally keeps this handler from running in later tests, even if an
            // assertion fails.
            SceneManager.sceneLoaded -= record;
        }
        // Loading goes LoadingScene, LoadingBlankScene, then p006_kiki for P014. After 4 s,
        // loading has ended and the LoadingScene object is gone.
        Assert.Equal(new[] { "LoadingScene", "LoadingBlankScene", "p006_kiki" }, loads);
        Assert.False(LoadingScene.IsLoading);
        Assert.Null(GameObject.Find("LoadingScene"));
    }

    [Fact]
    public void TheHouseAndShitCountersCountOnlyTheirGamePages()
    {
        // These counters are static, so they are zeroed before counting.
        P051Scene.s_enterGameResetHouseTime = 0;
        P051Scene.s_enterGameResetShitTime = 0;
        TestPage.Create(PageNumber.P001, "a");
        TestPage.Create(PageNumber.P008, "b");
        TestPage.Create(PageNumber.P014, "c");
        TestPage.Create(PageNumber.P003, "d");
        TestPage.Create(PageNumber.P005, "e");
        TestPage.Create(PageNumber.P020_001, "f");
        TestPage.Create(PageNumber.P051, "g");
        // Of the seven pages created, two add to each counter.
        Assert.Equal(2, P051Scene.s_enterGameResetHouseTime);
        Assert.Equal(2, P051Scene.s_enterGameResetShitTime);
    }

    [Fact]
    public void SignInIsFinishedForTheDayOnceSaved()
    {
        GameObject go = new GameObject("P040");
        // The object is inactive, so adding P040Scene does not run its Awake.
        go.SetActive(false);
        P040Scene signIn = go.AddComponent<P040Scene>();
        // With PlayerPrefs cleared there is no saved sign-in, so more than a day counts as passed;
        // after WirteDateTime it is 0.
        Assert.True(P040Scene.DaysSinceSignIn() > 1);
        signIn.WirteDateTime();
        Assert.Equal(0, P040Scene.DaysSinceSignIn());
    }

    [Fact]
    public void ALevelBoxIsOpenOnlyAtOrPastItsLevel()
    {
        // Box level_2 is closed at 100 experience (level 1) and open at 350 (level 2). It is still
        // open at 800, past that level.
        P052LevelObject box = new GameObject("level_2").AddComponent<P052LevelObject>();
        GameData.Instance.AddExperience(100);
        Assert.False(box.IsGet());
        GameData.Instance.AddExperience(250);
        Assert.True(box.IsGet());
        GameData.Instance.AddExperience(450);
        Assert.True(box.IsGet());
    }
}
