using System.Collections.Generic;
using UnityEngine;
using Xunit;

[Collection("World")]
public class ScrollItemTests
{
    // 页面用 ScrollItem.Generate 从预制体生成并给出拖出的距离; 这里没有预制体, 由子类给出
    class ListItem : ScrollItem
    {
        public Vector2 DragValue { set { mDragValue = value; } }
    }

    public ScrollItemTests()
    {
        FrameRunner.Reset();
        PlayerPrefs.DeleteAll();
        TouchWorld.Create();
    }

    [Fact]
    public void DraggedOutOfItsListRaisesDragOut()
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
        UITexture icon = TouchWorld.Add<UITexture>(go, "Icon");
        icon.gameObject.AddComponent<BoxCollider>().size = new Vector3(80f, 80f, 1f);
        icon.gameObject.AddComponent<DragObject>();
        icon.gameObject.AddComponent<UIDragScrollView>().scrollView = scroll;
        ListItem item = go.AddComponent<ListItem>();
        item.Template = ScrollItemTemplate.Tem("P005:kiki:01");
        item.key = "P005:kiki:01";
        item.DragValue = new Vector2(0f, 60f);
        List<string> events = new List<string>();
        item.OnTouchBegin += (s, d) => events.Add("begin");
        item.OnDragOut += (s, d) => events.Add("dragout");
        item.OnClick += (s, d) => events.Add("click");
        FrameRunner.Run(0.5f);

        TouchWorld.Touch(Vector2.zero, TouchPhase.Began);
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
}
