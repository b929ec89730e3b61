/*
 * Forwards a touch event to every registered FollowTouch eye, first resolving the sender to a
 * GameObject. A disabled control forwards nothing.
 */
using UnityEngine;

/// <summary>
/// 挂在场景上,让场景里所有的FollowTouch(眼珠)跟着触摸看
/// Begin/Moving 看着触摸的点, End 回到原位
/// </summary>
public class FollowTouchControl : MonoBehaviour
{
    public void Follow<T>(T sender, FollowTouch.TouchType type = FollowTouch.TouchType.Begin) where T : Object
    {
        GameObject go = sender as GameObject;
        if (!go && sender is Component)
        {
            go = (sender as Component).gameObject;
        }
        FollowGameObject(go, type);
    }

    public void FollowGameObject(GameObject go, FollowTouch.TouchType type)
    {
        if (!enabled)
        {
            return;
        }

        // The loop runs over a copy, so the eye list may change during the loop.
        foreach (FollowTouch eye in FollowTouch.All.ToArray())
        {
            eye.Follow(go, type);
        }
    }
}
