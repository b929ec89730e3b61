/*
 * Unit test checking that CalcIncludedAngle ignores height: forward versus (1,1,1) must give 45
 * degrees, to three decimals.
 */
using UnityEngine;
using Xunit;

public class WJUtilsTests
{
    [Fact]
    public void IncludedAngleIsMeasuredInTheHorizontalPlane()
    {
        // 目标在右前方高处: 水平面上是 45 度
        Assert.Equal(45f, WJUtils.CalcIncludedAngle(Vector3.forward, new Vector3(1f, 1f, 1f)), 3);
    }
}
