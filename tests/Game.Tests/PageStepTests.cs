/*
 * Drives page steps end to end on small node trees under UI Root. Each test builds the nodes a
 * page looks up by path, then creates a page subclass whose SuperAwake and SuperStart run only the
 * anchor lookup, initialisation and the wanted steps. It repeats an input while a step is ending
 * and checks that the next step began once. The checks count voice clips playing on the
 * WJApplication, DragObject components on the spray bottle, and where the lid arm ends up.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// 测试用的页面: 页面的公共部分(金币栏, 菜单, 截图, 广告)是预制体, 不在这里; 只找锚点和本页的物体
class P005KikiPage : P005Kiki
{
    protected override void SuperAwake() { InitAnchor(); Initialize(); }
    protected override void SuperStart() { GameStart(); }
}

class P005FifiPage : P005Fifi
{
    protected override void SuperAwake() { InitAnchor(); Initialize(); }
    protected override void SuperStart() { GameStart(); }
}

// 从铲猫砂开始; 或者先走抹布要用的几步 (铲猫砂给出引导手指, 喷水给出水层) 再到抹布
class P001Page : P001Scene
{
    /// <summary>
    /// s_toRag is static and read in SuperStart, so it must be set before the page object is
    /// created.
    /// </summary>
    public static bool s_toRag;
    protected override void SuperAwake() { InitAnchor(); Initialize(); }
    protected override void SuperStart()
    {
        // Step3 always runs; only with s_toRag do Step4 and Step7 follow during the same start.
        Step3();
        if (s_toRag) { Step4(); Step7(); }
    }
}

// 一步的结束只能来一次: 道具移出屏幕的途中再按下一步, 再拖一次道具, 都不能让下一步再开始一次
[Collection("World")]
public class PageStepTests
{
    GameObject center, bottomRight;

    public PageStepTests()
    {
        FrameRunner.Reset();
        PlayerPrefs.DeleteAll();
        TouchWorld.Create();
        GameObject root = new GameObject("UI Root");
        // Every node the tests add goes under one of these two anchors, which the fields keep for
        // the test methods.
        center = Node(root, "Screen_Center");
        bottomRight = Node(root, "Screen_BottomRight");
    }

    /// <summary>
    /// Creates the node at path under parent and sets its local position, which defaults to (0, 0).
    /// </summary>
    static GameObject Node(GameObject parent, string path, float x = 0f, float y = 0f)
    {
        GameObject go = TouchWorld.Add<Transform>(parent, path).gameObject;
        go.transform.localPosition = new Vector2(x, y);
        return go;
    }

    /// <summary>
    /// Like Node, but adds a 100x100 box collider so taps and drags can hit the node.
    /// </summary>
    static GameObject Touchable(GameObject parent, string path, float x = 0f, float y = 0f)
    {
        GameObject go = Node(parent, path, x, y);
        go.AddComponent<BoxCollider>().size = new Vector3(100f, 100f, 1f);
        return go;
    }

    /// <summary>
    /// Began then Ended at the same point with no frame in between, so it counts as a single tap.
    /// </summary>
    static void Tap(Vector2 pos)
    {
        TouchWorld.Touch(pos, TouchPhase.Began);
        TouchWorld.Touch(pos, TouchPhase.Ended);
    }

    /// <summary>
    /// Counts the AudioSources on the application object that are playing a clip with this name; 1
    /// means the voice started exactly once.
    /// </summary>
    static int Playing(string clip)
    {
        return WJApplication.AppInstance.GetComponents<AudioSource>().Count(s => s.isPlaying && s.clip.name == clip);
    }

    // 头发道具移出的途中又按了一次下一步: 第二步 (选头饰) 只开始一次, 它的提示语音只有一个
    // (第二步接着生成头饰列表, 列表和它的预制体是引擎资源, 不在这里, 第二步在那里停下)
    [Theory]
    [InlineData(typeof(P005KikiPage), "kiki", "vo-choose-hair-accessory-for-kiki-cat")]
    [InlineData(typeof(P005FifiPage), "fifi", "vo-choose-hair-accessory-for-fifi")]
    public void TheNextButtonTappedTwiceWhileTheHairToolsMoveOutStartsTheAccessoriesOnce(System.Type page, string pet, string voice)
    {
        // These are the nodes the hair step and the accessories step look for: the jewellery
        // frame, the hair tools, a finger tip, the pet's deco node and three hair nodes.
        Node(center, "layer_tools/frame_jewellery");
        Node(center, "layer_tools/hairProp");
        Node(center, "layer_tools/FingerTip").AddComponent<FingerTip>();
        Node(center, pet + "/deco");
        foreach (string hair in new[] { "hair_1", "hair_2", "hair_3" })
        {
            Node(center, hair);
        }
        // The next button sits at (300, -200) under the bottom-right anchor, where both taps land.
        TouchWorld.Button(bottomRight, "button_next/button_next", new Vector2(300f, -200f));
        // AddComponent(Type) picks the Kiki or Fifi page from the theory data.
        new GameObject("page").AddComponent(page);
        FrameRunner.Run(1f);

        Tap(new Vector2(300f, -200f));
        // The second tap comes straight after the first, while the hair tools are still moving
        // out.
        Tap(new Vector2(300f, -200f));
        FrameRunner.Run(1f);

        Assert.Equal(1, Playing(voice));
    }

    // 最后一块猫砂在松手时才算上, 铲子移出之前又拖了一次: 喷水一步只开始一次, 喷壶只有一个拖动
    [Fact]
    public void TheShovelDraggedAgainAfterTheLastLitterStartsTheSprayOnce()
    {
        GameObject act1 = Node(center, "act1");
        for (int i = 1; i <= 4; i++)
        {
            // All four litter pieces sit at (-200, 100), each matched by a litter_pos slot on the
            // shovel. The shovel arm starts at (-200, -100).
            Touchable(act1, "house_shit/litter/litter_0" + i, -200f, 100f);
            Node(act1, "shovelArm/shovel/item/litter_pos_0" + i);
        }
        GameObject shovel = Touchable(act1, "shovelArm/shovel");
        act1.transform.Find("shovelArm").localPosition = new Vector2(-200f, -100f);
        Node(act1, "shovelArm/shovel/collision_pos");
        Node(act1, "trashArm");
        Node(act1, "FingerTip").AddComponent<FingerTip>();
        Node(bottomRight, "button_diy");
        GameObject bottle = Node(act1, "bottle", 200f, 200f);
        foreach (string layer in new[] { "houseDirty", "houseWater", "houseWater2" })
        {
            Node(act1, "house_shit/house/" + layer);
        }
        // With s_toRag false, the page stops at Step3, the litter step.
        P001Page.s_toRag = false;
        new GameObject("page").AddComponent<P001Page>();
        FrameRunner.Run(1f);

        // 每次把一块猫砂铲起来就松手: 松手时算上一块
        for (int i = 0; i < 4; i++)
        {
            // Each drag runs from the shovel at (-200, -100) up through the litter at (-200, 100).
            // Releasing there counts one piece, and 0.5 s lets it settle before the next drag.
            TouchWorld.Drag(new Vector2(-200f, -100f), new Vector2(-200f, -50f), new Vector2(-200f, 0f), new Vector2(-200f, 50f), new Vector2(-200f, 100f));
            FrameRunner.Run(0.5f);
        }
        // After the fourth piece, the shovel is grabbed again before it has moved out.
        Tap(shovel.transform.position);
        FrameRunner.Run(2f);

        // A single DragObject on the bottle means the spray step was set up once.
        Assert.Single(bottle.GetComponents<DragObject>());
    }

    // 擦完以后, 抹布的手臂移出的途中又抓起抹布松开: 盖盖子一步只开始一次, 盖子的手臂回到原处
    [Fact]
    public void TheRagGrabbedAgainWhileItsArmMovesOutStartsTheLidOnce()
    {
        GameObject act1 = Node(center, "act1");
        Node(act1, "shovelArm/shovel");
        Node(act1, "trashArm");
        Node(act1, "FingerTip").AddComponent<FingerTip>();
        Node(bottomRight, "button_diy");
        Node(act1, "bottle");
        foreach (string layer in new[] { "houseDirty", "houseWater", "houseWater2" })
        {
            Node(act1, "house_shit/house/" + layer);
        }
        // The clean-water layer carries the RendererUtil whose DrawFinish the page reads to know
        // the wiping is done.
        RendererUtil waterClean = Node(act1, "house_shit/house/houseWaterClean").AddComponent<RendererUtil>();
        GameObject rag = Touchable(act1, "ragArm/rag");
        // The rag arm sits at (200, -100), so taps at the rag's position hit its collider.
        act1.transform.Find("ragArm").localPosition = new Vector2(200f, -100f);
        Node(rag, "item/star_1").AddComponent<ParticleSystem>();
        GameObject houseUpArm = Node(act1, "houseUpArm");
        Node(houseUpArm, "arm");
        Node(act1, "kiki_back");
        // With s_toRag true, Step4 and Step7 run during start, which brings the page to the rag
        // step.
        P001Page.s_toRag = true;
        new GameObject("page").AddComponent<P001Page>();
        FrameRunner.Run(1f);

        // 擦完了 (GameShared.UtilPaintFinish 设的)
        waterClean.DrawFinish = true;
        Tap(rag.transform.position);
        // The rag is grabbed and released a second time before its arm has moved out.
        Tap(rag.transform.position);
        FrameRunner.Run(2.5f);

        // The lid arm back at its local origin after 2.5 s shows the lid step ran once.
        Assert.True(TouchWorld.Near(Vector3.zero, houseUpArm.transform.localPosition));
    }
}
