/*
 * Paints a RendererUtil on a 200x200 quad with a DragObject sponge whose touch events are
 * forwarded to the canvas's OnBegin, OnMoving, OnEnd and OnGoBack. Stroke brushes one vertical
 * column at a chosen x, so a stroke at x = -50 covers the left half and one at x = 50 covers the
 * rest. The tests check the drawn percentage and the PaintFinishSettle result. They check the
 * pixels kept in _MainTex and in the saved file after OnEnd with ALL. They also check completion
 * counted from the texture that the settlement type picks.
 */
using UnityEngine;
using Xunit;

[Collection("World")]
public class RendererUtilTests
{
    RendererUtil canvas;
    DragObject brush;

    // 200x200 的画布在原点, 笔刷(海绵)在画布左下, 笔刷宽高是画布的一半
    public RendererUtilTests()
    {
        FrameRunner.Reset();
        TouchWorld.Create();
        GameObject quad = new GameObject("Quad");
        quad.transform.localScale = new Vector3(200f, 200f, 1f);
        canvas = quad.AddComponent<RendererUtil>();
        canvas.Canvas.PaintBrush = Filled(32, Color.white);
        canvas.SetDrawScale(new Vector2(4f, 4f));

        // The sponge's 20-unit collider is centred on (-50,-90), where every Stroke presses down,
        // so the first touch lands on it.
        brush = TouchWorld.Touchable("sponge", new Vector2(-50f, -90f), 20f).AddComponent<DragObject>();
        brush.TouchEffectPositionBy = Vector3.zero;
        brush.OnTouchBegin += s => { canvas.OnBegin(s, true); return false; };
        brush.OnMoving += (s, d) => { canvas.OnMoving(s); return false; };
        brush.OnTouchEnd += s => { canvas.OnEnd(s); return false; };
        brush.OnGoBack += s => { canvas.OnGoBack(s); return false; };
    }

    /// <summary>
    /// Makes a size x size texture with every pixel set to c; Apply uploads the SetPixels change so
    /// later reads and sampling see it.
    /// </summary>
    static Texture2D Filled(int size, Color c)
    {
        Texture2D t = new Texture2D(size, size);
        Color[] pixels = new Color[size * size];
        for (int i = 0; i < pixels.Length; i++) pixels[i] = c;
        t.SetPixels(pixels);
        t.Apply();
        return t;
    }

    // 笔刷从家(-50,-90)出发, 先横移到 x, 再从下往上刷一遍
    void Stroke(float x)
    {
        // The press starts at (-50,-90) and slides to (x,-90), then rises through y = -40, 10, 60
        // and 90. That sweeps almost the full -100..100 height in a 100-wide column centred on x;
        // the half second afterwards lets the end of the stroke settle.
        TouchWorld.Drag(new Vector2(-50f, -90f), new Vector2(x, -90f), new Vector2(x, -40f), new Vector2(x, 10f), new Vector2(x, 60f), new Vector2(x, 90f));
        FrameRunner.Run(0.5f);
    }

    [Fact]
    public void BrushedAcrossHalfIsHalfDrawnAndFinishesWhenCovered()
    {
        PaintFinishSettle settle = new PaintFinishSettle();

        Stroke(-50f);
        // A column at x = -50 spans about x -100..0, half the canvas, so about 0.5 is drawn and
        // the painting is not finished.
        Assert.InRange(canvas.GetDrawPercentage(true), 0.45f, 0.55f);
        Assert.Equal(PaintFinishSettle.s_notFinish, settle.GetFinishUtil(canvas, false));

        Stroke(50f);
        // The column at x = 50 spans 0..100, so the two strokes together cover everything and the
        // percentage reaches exactly 1.
        Assert.Equal(1f, canvas.GetDrawPercentage(true));
        Assert.Equal(PaintFinishSettle.s_finish, settle.GetFinishUtil(canvas, false));
    }

    [Fact]
    public void EndingAStrokeKeepsTheTargetWhereBrushed()
    {
        canvas.CanvasMaterial.SetTexture("_MainTex", Filled(8, Color.red));
        canvas.CanvasMaterial.SetTexture("_TargetTex", Filled(8, Color.blue));
        canvas.LoadTexturePixelColor();

        Stroke(-50f);
        canvas.OnEnd(brush, CanvasUtil.SaveMaterialUseTexture.ALL);
        Texture2D main = (Texture2D)canvas.CanvasMaterial.GetTexture("_MainTex");

        // On the 8x8 texture, column 1 lies in the brushed left half and keeps the target's blue,
        // while column 6 lies in the unbrushed right half and keeps the original red.
        Assert.Equal(Color.blue, main.GetPixel(1, 4));
        Assert.Equal(Color.red, main.GetPixel(6, 4));
    }

    // 页面每一笔都 OnEnd(ALL), 最后用 TragetAndDraw 存文件 (P005 的头发, P001 的房子): 存下来的是画好的图
    [Fact]
    public void SavingTargetAndDrawAfterStrokesKeepsThePicture()
    {
        canvas.CanvasMaterial.SetTexture("_MainTex", Filled(8, Color.red));
        canvas.CanvasMaterial.SetTexture("_TargetTex", Filled(8, Color.blue));
        Stroke(-50f);
        canvas.OnEnd(brush, CanvasUtil.SaveMaterialUseTexture.ALL);
        string path = System.IO.Path.Combine(Application.persistentDataPath, "renderer_save/hair1.png");

        Assert.True(canvas.SaveTexture2File(path, CanvasUtil.SaveMaterialUseTexture.TragetAndDraw, true));
        Texture2D saved = GameUtils.GetTexture(path);

        // The file holds the same result as memory: blue where brushed, red elsewhere.
        Assert.Equal(Color.blue, saved.GetPixel(1, 4));
        Assert.Equal(Color.red, saved.GetPixel(6, 4));
    }

    // 页面加上组件以后才设置图片和 m_settlement: 完成度按那时选的图(这里 _TargetTex 只有左半边有颜色)算
    [Fact]
    public void SettlementChosenAfterAddingCountsThatTexturesPixels()
    {
        Texture2D leftHalf = Filled(8, Color.blue);
        // Columns 4-7 are cleared on every row, leaving colour only in the left half of the
        // target.
        for (int y = 0; y < 8; y++)
            for (int x = 4; x < 8; x++) leftHalf.SetPixel(x, y, Color.clear);
        leftHalf.Apply();
        canvas.CanvasMaterial.SetTexture("_MainTex", Filled(8, Color.red));
        canvas.CanvasMaterial.SetTexture("_TargetTex", leftHalf);
        canvas.m_settlement = RendererUtil.SettlementType.TargetTextureColor;

        Stroke(-50f);

        // Only the left half has colour to count, so one left-half stroke covers nearly all
        // counted pixels; that is why the range is 0.9..1 and not about 0.5.
        Assert.InRange(canvas.GetDrawPercentage(false), 0.9f, 1f);
    }

    // P003Fifi.Step4End 的顺序: 先 LoadTexturePixelColor, 再换上泡泡图 (只有左半边有泡泡); 洗完泡泡就完成
    [Fact]
    public void ResettingBeforeTheBubbleIsSetJudgesTheBubble()
    {
        Texture2D bubble = (Texture2D)Resources.Load<Texture>("UI/p003_feed/feed/bubble");
        // Clears every column from width/2 up, so one left-half stroke can wash every remaining
        // bubble pixel.
        for (int y = 0; y < bubble.height; y++)
            for (int x = bubble.width / 2; x < bubble.width; x++) bubble.SetPixel(x, y, Color.clear);
        bubble.Apply();
        canvas.CanvasMaterial.SetTexture("_MainTex", Filled(8, Color.red));

        canvas.Saved = false;
        canvas.DrawFinish = false;
        canvas.ClearRender(false);
        canvas.m_settlement = RendererUtil.SettlementType.MainTextureColor;
        canvas.LoadTexturePixelColor();
        canvas.SetMainTextureFile("UI/p003_feed/feed/bubble", false);
        canvas.SetTargetTextureFile("UI/Paint/Clean", false);
        Stroke(-50f);

        // Finishing after one left-half stroke shows the judgement used the half-cleared bubble,
        // set after LoadTexturePixelColor, and not the red texture set before it.
        Assert.Equal(PaintFinishSettle.s_finish, new PaintFinishSettle().GetFinishUtil(canvas, false));
    }
}
