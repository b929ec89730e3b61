/*
 * Draws points onto a board painted by CanvasUtil and checks how many tiles are counted as filled.
 * It also checks the draw percentage, the finished state and that Clear resets them. Points off
 * the board, or points refused by an OnDrawRendererBefore listener, must fill nothing.
 */
using UnityEngine;
using Xunit;

[Collection("World")]
public class CanvasUtilTests
{
    public CanvasUtilTests()
    {
        FrameRunner.Reset();
    }

    // a 10 x 10 board in front of the main camera; 256 / 50 gives it 5 x 5 tiles
    private static CanvasUtil MakeCanvas()
    {
        GameObject cam = new GameObject("Main Camera", typeof(Camera));
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0f, 0f, -10f);
        GameObject board = new GameObject("board");
        board.transform.localScale = new Vector3(10f, 10f, 1f);
        CanvasUtil canvas = board.AddComponent<CanvasUtil>();
        canvas.PaintBrush = new Texture2D(8, 8);
        // One frame runs after the camera, board and canvas exist, and before any drawing.
        FrameRunner.Step();
        return canvas;
    }

    [Fact]
    public void DrawPointCountsTheTilesItCoversUntilTheBoardIsDone()
    {
        CanvasUtil canvas = MakeCanvas();
        Assert.True(canvas.DrawPoint(Vector3.zero, Color.red, Vector2.one));
        // With 2-unit tiles spanning -5 to 5, both the origin and (0.5, 0.5) fall in the centre
        // tile from -1 to 1, so the count stays at 1.
        Assert.True(canvas.DrawPoint(new Vector3(0.5f, 0.5f, 0f), Color.red, Vector2.one));
        Assert.Equal(1, canvas.FillCount);
        Assert.Equal(1f / 25f, canvas.GetDrawPercentage(), 4);
        Assert.False(canvas.IsFinishDraw());

        for (int u = 0; u < 5; u++)
        {
            // The coordinates -4, -2, 0, 2 and 4 are the five tile centres on each axis, so the
            // loop covers all 25 tiles.
            for (int v = 0; v < 5; v++) canvas.DrawPoint(new Vector3(-4f + 2f * u, -4f + 2f * v, 0f), Color.red, Vector2.one);
        }
        Assert.Equal(25, canvas.FillCount);
        Assert.True(canvas.IsFinishDraw());

        canvas.Clear();
        Assert.Equal(0f, canvas.GetDrawPercentage());
    }

    [Fact]
    public void PointsOffTheBoardOrRefusedByTheListenerDrawNothing()
    {
        CanvasUtil canvas = MakeCanvas();
        Assert.False(canvas.DrawPoint(new Vector3(20f, 0f, 0f), Color.red, Vector2.one));
        // A listener that returns true refuses the draw.
        canvas.OnDrawRendererBefore += sender => true;
        Assert.False(canvas.DrawPoint(Vector3.zero, Color.red, Vector2.one));
        Assert.Equal(0, canvas.FillCount);
    }
}
