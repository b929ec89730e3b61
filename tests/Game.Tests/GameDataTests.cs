/*
 * Checks GameData's coin and experience bookkeeping on the shared GameData.Instance, starting from
 * empty PlayerPrefs.
 */
using UnityEngine;
using Xunit;

[Collection("World")]
public class GameDataTests
{
    public GameDataTests()
    {
        FrameRunner.Reset();
        // Wiping PlayerPrefs makes coins and experience start from zero in each test.
        PlayerPrefs.DeleteAll();
    }

    [Fact]
    public void CoinsAndExperienceAddUpAndLevelUp()
    {
        GameData data = GameData.Instance;
        data.AddCoins(30);
        Assert.Equal(80, data.AddCoins(50));
        data.AddExperience(120);
        // 120 experience reaches level 1 with 20 left over, and the 20/250 progress means the next
        // level needs 250. Adding 230 gives 350 in total, which is exactly level 2.
        Assert.Equal(1f, data.GetLevelOrProgress());
        Assert.Equal(20f / 250f, data.GetLevelOrProgress(false), 4);
        data.AddExperience(230);
        Assert.Equal(2f, data.GetLevelOrProgress());
        Assert.Equal(80, data.GetCoins());
    }

    [Fact]
    public void CoinsStayBetweenZeroAndTheMaximum()
    {
        GameData data = GameData.Instance;
        data.AddCoins(10);
        // 10 - 50 clamps to 0, and setting CoinsMax + 1 clamps to CoinsMax, as does adding a coin
        // to a full purse.
        Assert.Equal(0, data.AddCoins(-50));
        Assert.Equal(data.CoinsMax, data.SetCoins(data.CoinsMax + 1));
        Assert.Equal(data.CoinsMax, data.AddCoins(1));
    }

    [Fact]
    public void LevelStopsAtTheLastOne()
    {
        GameData data = GameData.Instance;
        data.AddExperience(5000);
        // 5000 experience stops at LevelMax, where progress reads as complete (1).
        Assert.Equal(data.LevelMax, (int)data.GetLevelOrProgress());
        Assert.Equal(1f, data.GetLevelOrProgress(false));
    }
}
