/*
 * Builds a coin-locked item with a StoreAdapter, then a TipsPop popup pointing at it with the buy
 * button at (-100,0), and taps buy. With 150 coins and a price of 100, the coins drop to 50, the
 * lock clears and OnGet fires once. A second item the remaining 50 coins cannot pay for is
 * refused, leaving coins and lock as they were.
 */
using UnityEngine;
using Xunit;

[Collection("World")]
public class StoreAdapterTests
{
    public StoreAdapterTests()
    {
        FrameRunner.Reset();
        PlayerPrefs.DeleteAll();
        TouchWorld.Create();
    }

    // 锁着的道具(金币100)和它的购买弹窗 TipsPop: 买的按钮在(-100,0), 取消在(100,0)
    static StoreAdapter LockedItem(string key)
    {
        GameObject item = new GameObject(key);
        item.AddComponent<UITexture>();
        StoreAdapter adapter = item.AddComponent<StoreAdapter>();
        adapter.m_Key = key;
        // One frame lets the adapter start with its key before the popup is built and linked to
        // it.
        FrameRunner.Step();

        GameObject pop = new GameObject("TipsPop");
        TouchWorld.Add<UIWidget>(pop, "Move/frame");
        TouchWorld.Add<UILabel>(pop, "Move/CoinEnough/coin/Num");
        TouchWorld.Add<UIWidget>(pop, "Move/limit");
        TouchWorld.Add<UITexture>(pop, "Mask");
        TouchWorld.Add<UISprite>(pop, "Move/sprite");
        TouchWorld.Add<UITexture>(pop, "Move/texture");
        TouchWorld.Button(pop, "Move/CoinEnough/button_buy", new Vector2(-100f, 0f));
        TouchWorld.Button(pop, "Move/CoinEnough/button_cancel", new Vector2(100f, 0f));
        TouchWorld.Button(pop, "Move/CoinNotEnough/button_cancel", new Vector2(100f, 0f));
        pop.AddComponent<TipsPop>().m_lockObject = item;
        // A second of frames lets the popup open before the caller taps buy.
        FrameRunner.Run(1f);
        return adapter;
    }

    [Fact]
    public void BoughtWithCoinsTakesThemAndOneTooDearIsRefused()
    {
        GameData.Instance.SetCoins(150);
        StoreAdapter dress = LockedItem("P002:kiki:dress:02");
        Assert.True(dress.IsGoldLock());
        int got = 0;
        dress.OnGet += a => got++;

        TouchWorld.Drag(new Vector2(-100f, 0f));
        Assert.Equal(50, GameData.Instance.GetCoins());
        Assert.False(dress.IsGoldLock());
        Assert.Equal(1, got);
        FrameRunner.Run(1f);

        StoreAdapter shirt = LockedItem("P002:fifi:Tshirt:02");
        TouchWorld.Drag(new Vector2(-100f, 0f));
        Assert.Equal(50, GameData.Instance.GetCoins());
        Assert.True(shirt.IsGoldLock());
    }
}
