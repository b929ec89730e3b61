/*
 * Checks that LockLayer keeps a paid page locked when the native purchase answers unpaid. Pressing
 * the lock corner plays the button sound, no unlock event fires, and the price stays shown while
 * the Ok mark stays hidden. Corner builds each corner button with its two labels, an Ok child and
 * a MoveInOutScreenAdapter.
 */
using PhoneSDK;
using UnityEngine;
using Xunit;

[Collection("World")]
public class LockLayerTests
{
    public LockLayerTests()
    {
        FrameRunner.Reset();
        // With PurchaseAnswer false, every purchase in this class answers unpaid.
        NativeSDK.PurchaseAnswer = false;
        TouchWorld.Create();
    }

    // 右下角"获取全部"在(-200,-200), 左下角"解锁本节"在(200,-200), 都从屏幕下面移进来
    static GameObject Corner(GameObject root, string name, string label, string price, Vector2 pos)
    {
        UIButton button = TouchWorld.Button(root, name, pos);
        TouchWorld.Add<UILabel>(button.gameObject, label);
        TouchWorld.Add<UILabel>(button.gameObject, price);
        new GameObject("Ok").transform.SetParent(button.transform, false);
        button.gameObject.AddComponent<MoveInOutScreenAdapter>();
        return button.gameObject;
    }

    [Fact]
    public void APaidGameStaysLockedWhenThePurchaseAnswersUnpaid()
    {
        GameObject root = new GameObject("LockLayer");
        TouchWorld.Add<UITexture>(root, "frame_back");
        Corner(root, "GetAll", "GetAllLabel", "GetAllPrice", new Vector2(-200f, -200f));
        GameObject lockGo = Corner(root, "Lock", "LockLabel", "LockPrice", new Vector2(200f, -200f));
        new GameObject("GetFree").transform.SetParent(root.transform, false);
        LockLayer layer = root.AddComponent<LockLayer>();
        layer.m_storeKey = "Bath Fifi";
        int unlocked = 0;
        layer.OnUnLock += s => unlocked++;
        // One second lets both corners finish moving in before the tap lands on the lock's place.
        FrameRunner.Run(1f);

        // 按下解锁: 按钮声响了, 购买回答没付钱, 所以没有 yeah
        TouchWorld.Drag(new Vector2(200f, -200f));
        Assert.True(Common.IsPlaySoundEffect("Common:button"));
        Assert.False(Common.IsPlaySoundEffect("P040:yeah"));
        // 2.5 s gives the purchase answer and any follow-up time to play out before the state is
        // checked.
        FrameRunner.Run(2.5f);

        Assert.False(layer.IsUnLocked());
        Assert.Equal(0, unlocked);
        // The lock corner still shows its price and not its Ok mark, the look of a page that is
        // not bought.
        Assert.True(lockGo.transform.Find("LockPrice").gameObject.activeSelf);
        Assert.False(lockGo.transform.Find("Ok").gameObject.activeSelf);
    }
}
