/*
 * Builds a store panel with one item and its buy button at (100,-50), with NativeSDK answering
 * purchases as unpaid. Tapping buy plays the button sound but not the success sound. After it
 * settles, the item keeps its buy button, hides Purchased, is not recorded as bought and stays in
 * StoreItems.
 */
using PhoneSDK;
using UnityEngine;
using Xunit;

[Collection("World")]
public class StoreTests
{
    public StoreTests()
    {
        FrameRunner.Reset();
        // Set in the constructor so a value left by an earlier test cannot carry over.
        NativeSDK.PurchaseAnswer = false;
        TouchWorld.Create();
    }

    [Fact]
    public void AnItemStaysLockedWhenThePurchaseAnswersUnpaid()
    {
        GameObject root = new GameObject("Store");
        TouchWorld.Add<UIWidget>(root, "content");
        TouchWorld.Add<UISprite>(root, "mask");
        TouchWorld.Button(root, "content/Close", new Vector2(300f, 200f));
        StoreItem item = TouchWorld.Add<StoreItem>(root, "content/Bath Fifi");
        TouchWorld.Add<UILabel>(item.gameObject, "Price");
        UISprite purchased = TouchWorld.Add<UISprite>(item.gameObject, "Purchased");
        UIButton buy = TouchWorld.Button(item.gameObject, "buy", new Vector2(100f, -50f));
        TouchWorld.Add<UILabel>(buy.gameObject, "buyLabel");
        Store store = root.AddComponent<Store>();
        FrameRunner.Run(0.5f);

        // 按下购买: 按钮声响了, 购买回答没付钱, 所以没有 yeah
        TouchWorld.Drag(new Vector2(100f, -50f));
        Assert.True(Common.IsPlaySoundEffect("Common:button"));
        Assert.False(Common.IsPlaySoundEffect("P040:yeah"));
        FrameRunner.Run(0.5f);

        Assert.True(buy.gameObject.activeSelf);
        Assert.False(purchased.gameObject.activeSelf);
        Assert.False(Common.IsGamePurchased(StoreTemplate.Tem("Bath Fifi"), "Bath Fifi"));
        Assert.Contains(item, store.StoreItems);
    }
}
