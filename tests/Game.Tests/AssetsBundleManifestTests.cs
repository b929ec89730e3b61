/*
 * Round-trips a two-bundle manifest through ToJson and Serialize, then compares every hash and
 * size.
 */
using Xunit;

public class AssetsBundleManifestTests
{
    [Fact]
    public void ToJsonIsReadBackBySerialize()
    {
        AssetsBundleManifest written = new AssetsBundleManifest();
        written.ResHashValues.Add("ui/p050.unity3d", new AssetsBundleManifest.BundleInfo("9f2c1a", 10240));
        // 3000000000 is above int.MaxValue (2147483647), so this entry also checks that a size
        // keeps its full range through the JSON.
        written.ResHashValues.Add("sound/bgm_001.unity3d", new AssetsBundleManifest.BundleInfo("77ab03", 3000000000));

        AssetsBundleManifest read = new AssetsBundleManifest();
        read.Serialize(written.ToJson());

        Assert.Equal(2, read.ResHashValues.Count);
        Assert.Equal("9f2c1a", read.ResHashValues["ui/p050.unity3d"].hash);
        Assert.Equal(10240, read.ResHashValues["ui/p050.unity3d"].size);
        Assert.Equal("77ab03", read.ResHashValues["sound/bgm_001.unity3d"].hash);
        Assert.Equal(3000000000, read.ResHashValues["sound/bgm_001.unity3d"].size);
    }
}
