using UnityEngine;
using Xunit;

[Collection("World")]
public class SmokeEffectTests
{
    [Fact]
    public void SmokeScalesRisesAndFadesThenDestroysItselfAtTheEndOfTheCycle()
    {
        FrameRunner.Reset();
        GameObject go = new GameObject("Smoke");
        UITexture texture = go.AddComponent<UITexture>();
        SmokeEffect smoke = go.AddComponent<SmokeEffect>();
        // The smoke starts fully transparent.
        Assert.Equal(0f, texture.alpha);

        // half a cycle (1.5 s): faded in, half risen, half grown
        FrameRunner.Run(0.75f);
        Assert.InRange(texture.alpha, 0.95f, 1f);
        Assert.InRange(go.transform.localPosition.y, 9f, 11f);
        Assert.InRange(go.transform.localScale.x, 1.65f, 1.85f);

        // near the end of the cycle: faded out again, risen and grown
        FrameRunner.Run(0.65f);
        Assert.InRange(texture.alpha, 0f, 0.2f);
        Assert.InRange(go.transform.localPosition.y, 18f, 20f);
        Assert.InRange(go.transform.localScale.x, 2.3f, 2.5f);

        // the next cycle starts over from the bottom
        FrameRunner.Run(0.2f);
        Assert.InRange(go.transform.localPosition.y, 0f, 2f);
        Assert.True(go);

        // Stopping at 1.6 s lets the current cycle finish. The object is still there at 2.9 s and
        // gone by 3.2 s.
        smoke.StopFromThisTimeFinsih(true);
        FrameRunner.Run(1.3f);
        Assert.True(go);
        FrameRunner.Run(0.3f);
        Assert.False(go);
    }
}
