/*
 * Checks that Move2Target carries an item under a scaled panel to a rotated, sized target over the
 * time given. The item ends matching the target's world position, rotation and size, and MoveEnd
 * reports the elapsed time on arrival.
 */
using UnityEngine;
using Xunit;

[Collection("World")]
public class Move2TargetTests
{
    public Move2TargetTests()
    {
        FrameRunner.Reset();
    }

    [Fact]
    public void CarriesItsObjectToTheTargetsPlace()
    {
        GameObject root = new GameObject("root");
        GameObject target = new GameObject("target");
        target.transform.SetParent(root.transform, false);
        target.transform.localPosition = new Vector3(300f, -120f, 0f);
        target.transform.localEulerAngles = new Vector3(0f, 0f, 30f);
        target.AddComponent<UISprite>().SetDimensions(200, 100);

        GameObject panel = new GameObject("panel");
        panel.transform.SetParent(root.transform, false);
        panel.transform.localPosition = new Vector3(-50f, 40f, 0f);
        // The panel's scale of 2 is part of the item's world size, so the item's own scale has to
        // make up only the rest.
        panel.transform.localScale = new Vector3(2f, 2f, 1f);
        GameObject item = new GameObject("item");
        item.transform.SetParent(panel.transform, false);
        item.AddComponent<UISprite>().SetDimensions(50, 50);
        Move2Target move = item.AddComponent<Move2Target>();
        move.TragetObject = target;
        float endTime = -1f;
        move.MoveEnd += (sender, time) => endTime = time;

        move.MoveToTarget(0.5f);
        // With 0.5 s of movement, nothing is reported at 0.25 s; after 0.6 s in all, MoveEnd has
        // passed 0.5.
        FrameRunner.Run(0.25f);
        Assert.Equal(-1f, endTime);
        FrameRunner.Run(0.35f);

        Assert.Equal(0.5f, endTime);
        Assert.True(Vector3.Distance(target.transform.position, item.transform.position) < 0.01f);
        // The item takes on the target's 30-degree turn about z.
        Assert.Equal(30f, item.transform.localEulerAngles.z, 2);
        // 50 x 2 (the panel's scale) x 2 = the target's 200
        Assert.Equal(2f, item.transform.localScale.x, 3);
        // Height: 50 x 2 (the panel's scale) x 1 = the target's 100, so the item's scale y stays
        // 1.
        Assert.Equal(1f, item.transform.localScale.y, 3);
    }
}
