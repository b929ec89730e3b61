/*
 * Checks that TransformUtil returns an object to the transform it had when the component was
 * added. After the object is moved and scaled, a 0.1 s restore brings back position (10,0,0) and
 * scale 2. A restore made while a scale animation is still running stops that animation, so the
 * scale ends at the saved one.
 */
using UnityEngine;
using Xunit;

[Collection("World")]
public class TransformUtilTests
{
    public TransformUtilTests()
    {
        FrameRunner.Reset();
    }

    [Fact]
    public void AnimatedRestoreGoesBackToTheSavedTransform()
    {
        GameObject go = new GameObject("hat");
        go.transform.localPosition = new Vector3(10f, 0f, 0f);
        go.transform.localScale = new Vector3(2f, 2f, 2f);
        TransformUtil util = go.AddComponent<TransformUtil>();

        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        util.RestoreSavedTransform(0.1f, false);
        FrameRunner.Run(0.5f);
        Assert.Equal(new Vector3(10f, 0f, 0f), go.transform.localPosition);
        Assert.Equal(new Vector3(2f, 2f, 2f), go.transform.localScale);
    }

    [Fact]
    public void RestoreStopsTheScaleAnimationStillRunning()
    {
        GameObject go = new GameObject("hat");
        TransformUtil util = go.AddComponent<TransformUtil>();
        util.ScaleAnimationFromSave(new Vector3(3f, 3f, 3f), new Vector3(3f, 3f, 3f), 1f, 1f);
        FrameRunner.Run(0.1f);

        util.RestoreSavedTransform(0.1f, false);
        FrameRunner.Run(0.5f);
        Assert.Equal(Vector3.one, go.transform.localScale);
    }
}
