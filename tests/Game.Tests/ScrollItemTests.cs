/*
 * Builds a ScrollItem subclass inside an NGUI scroll view, with the child nodes it looks for:
 * sides, lock, price, number, limit and a draggable icon. It then drives the item with simulated
 * touches. The tests check that dragging the icon out raises begin and then drag-out, with the
 * original icon following the finger and a clone left in the list. They check that a texture
 * swapped during the drag is replaced by the template's on return. A sprite-only item is expected
 * to be hidden right after Awake. A vertical list is expected to judge visibility by the item's
 * top and bottom sides.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[Collection("World")]
public class ScrollItemTests
{
    // 页面用 ScrollItem.Generate 从预制体生成并给出拖出的距离; 这里没有预制体, 由子类给出
    class ListItem : ScrollItem
    {
        /// <summary>
        /// Item sets this to (0, 60); the drag test moves 100 units up, beyond it.
        /// </summary>
        public Vector2 DragValue { set { mDragValue = value; } }
    }

    public ScrollItemTests()
    {
        FrameRunner.Reset();
        PlayerPrefs.DeleteAll();
        TouchWorld.Create();
    }

    // 列表(scroll, 在 scrollBox 下)里的一项, 有预制体的节点; 图标节点 iconPath ("Icon" 或 "Sprite") 可以拖
    static ListItem Item(string iconPath)
    {
        GameObject boxRoot = new GameObject("scrollBox");
        boxRoot.AddComponent<UIPanel>();
        UIScrollView scroll = TouchWorld.Add<UIScrollView>(boxRoot, "scroll");
        scroll.gameObject.AddComponent<UIPanel>();
        GameObject go = new GameObject("item");
        go.transform.SetParent(scroll.transform, false);
        foreach (string side in new[] { "Top", "Bottom", "Left", "Right" })
        {
            new GameObject(side).transform.SetParent(TouchWorld.Add<Transform>(go, "Side").transform, false);
        }
        TouchWorld.Add<UISprite>(go, "Lock");
        TouchWorld.Add<UISprite>(go, "GetFree");
        TouchWorld.Add<UISprite>(go, "Price");
        TouchWorld.Add<UILabel>(go, "Num");
        TouchWorld.Add<UIWidget>(go, "limit");
        // "Icon" gets a UITexture and any other path a UISprite, so both kinds of item can be
        // built.
        UIWidget icon = iconPath == "Icon" ? TouchWorld.Add<UITexture>(go, iconPath) : TouchWorld.Add<UISprite>(go, iconPath);
        // An 80x80 collider on the item at the origin lets a touch at world (0,0) hit the icon.
        icon.gameObject.AddComponent<BoxCollider>().size = new Vector3(80f, 80f, 1f);
        icon.gameObject.AddComponent<DragObject>();
        icon.gameObject.AddComponent<UIDragScrollView>().scrollView = scroll;
        ListItem item = go.AddComponent<ListItem>();
        // The template supplies the icon image that the restore test expects to see again.
        item.Template = ScrollItemTemplate.Tem("P005:kiki:01");
        item.key = "P005:kiki:01";
        item.DragValue = new Vector2(0f, 60f);
        return item;
    }

    [Fact]
    public void DraggedOutOfItsListRaisesDragOut()
    {
        ListItem item = Item("Icon");
        GameObject go = item.gameObject;
        UITexture icon = item.mIcon;
        List<string> events = new List<string>();
        item.OnTouchBegin += (s, d) => events.Add("begin");
        item.OnDragOut += (s, d) => events.Add("dragout");
        item.OnClick += (s, d) => events.Add("click");
        // Runs frames so Start has run before the first touch.
        FrameRunner.Run(0.5f);

        TouchWorld.Touch(Vector2.zero, TouchPhase.Began);
        // Two upward moves of 50 units reach 100, beyond the 60-unit drag value.
        TouchWorld.Touch(new Vector2(0f, 50f), TouchPhase.Moved);
        TouchWorld.Touch(new Vector2(0f, 100f), TouchPhase.Moved);

        Assert.Equal(new[] { "begin", "dragout" }, events);
        // 拖出的是原来的图标(改名DragItem), 它跟着手指走, 列表里留下克隆的
        GameObject dragged = WJUtils.FindGameObjectByName(go, ScrollItem.DragItemName);
        Assert.True(dragged.GetComponent<DragObject>().IsTouched);
        Assert.True(TouchWorld.Near(new Vector3(0f, 100f, 0f), dragged.transform.position));
        Assert.NotSame(icon, item.mIcon);
        TouchWorld.Touch(new Vector2(0f, 100f), TouchPhase.Ended);
    }

    // 拖出时页面换了图标的图; 没放到地方, 回到列表时换回模板的图标
    [Fact]
    public void AnIconSwappedWhileDraggedIsRestoredWhenItGoesBack()
    {
        ListItem item = Item("Icon");
        item.AlwaysClone = false;
        item.OnDragOut += (s, d) => d.GetComponent<UITexture>().mainTexture = new Texture2D(8, 8);
        FrameRunner.Run(0.5f);

        // Released at (0,100), where nothing takes the icon, so it returns to the list.
        TouchWorld.Drag(Vector2.zero, new Vector2(0f, 50f), new Vector2(0f, 100f));
        FrameRunner.Run(0.5f);

        // The expected name is the template's image, not the 8x8 texture set during the drag.
        Assert.Equal("kiki_jewellery_01", item.mIcon.mainTexture.name);
    }

    // 用图集的项: 预制体里只有 Sprite 没有 Icon, Awake 照样做完, 图片等 Start 按模板设好再显示
    [Fact]
    public void ASpriteItemWithoutAnIconIsSetUpInAwake()
    {
        ListItem item = Item("Sprite");

        // No frame is stepped, so only Awake has run and the sprite is still inactive.
        Assert.False(item.mSprite.gameObject.activeSelf);
    }

    // 竖着滚的列表: 项的上边出了可见范围(下端 downTip 到上端 upTip)就不算可见
    [Fact]
    public void AVerticalListJudgesVisibilityByTheItemsTopAndBottom()
    {
        ListItem item = Item("Icon");
        item.mMovement = UIScrollView.Movement.Vertical;
        item.mVisibleLB = new GameObject("downTip");
        item.mVisibleLB.transform.position = new Vector3(-500f, -100f, 0f);
        item.mVisibleRT = new GameObject("upTip");
        item.mVisibleRT.transform.position = new Vector3(500f, 100f, 0f);
        item.mSideTop.transform.localPosition = new Vector3(0f, 40f, 0f);
        item.mSideBottom.transform.localPosition = new Vector3(0f, -40f, 0f);

        // The visible range is y -100..100; with the item at y 80 its top side sits at 80 + 40 =
        // 120, above 100, so the item is out of range though its bottom (40) is inside.
        item.transform.localPosition = new Vector3(0f, 80f, 0f);

        Assert.False(item.InVisibleRange());
    }
}
