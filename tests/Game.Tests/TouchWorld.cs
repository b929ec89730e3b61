/*
 * Sets up the scene that UI tests touch and turns world points into simulated touches. Create adds
 * the app object and an orthographic main camera with UICamera whose half height equals half the
 * screen height, so one world unit is one pixel. Touch feeds one touch to FrameRunner and steps a
 * frame, and Drag chains began, moved and ended touches.
 */
using UnityEngine;

// 测试用的场景: 正交相机带 UICamera, 屏幕上一个像素是世界里一个单位, 屏幕中心是原点
static class TouchWorld
{
    public static Camera Create()
    {
        new GameObject("WJApplication").AddComponent<WJApplication>();
        GameObject go = new GameObject("UICamera");
        go.tag = "MainCamera";
        Camera cam = go.AddComponent<Camera>();
        cam.orthographic = true;
        cam.orthographicSize = Screen.height / 2f;
        // z = -10 puts objects at z 0 in front of the camera.
        go.transform.position = new Vector3(0f, 0f, -10f);
        go.AddComponent<UICamera>();
        return cam;
    }

    // 带碰撞体的物体, 放在世界坐标 pos
    public static GameObject Touchable(string name, Vector2 pos, float size = 100f)
    {
        GameObject go = new GameObject(name);
        go.transform.position = pos;
        go.AddComponent<BoxCollider>().size = new Vector3(size, size, 1f);
        return go;
    }

    // parent 下按路径("a/b")找到或建出子物体, 再加上组件 T
    public static T Add<T>(GameObject parent, string path) where T : Component
    {
        Transform t = parent.transform;
        foreach (string name in path.Split('/'))
        {
            // Existing children are reused, so paths that share a prefix share the parent nodes.
            Transform child = t.Find(name);
            if (child == null)
            {
                child = new GameObject(name).transform;
                child.SetParent(t, false);
            }
            t = child;
        }
        return t.gameObject.AddComponent<T>();
    }

    // 带碰撞体的按钮, 放在父节点下的 pos
    public static UIButton Button(GameObject parent, string path, Vector2 pos)
    {
        UIButton button = Add<UIButton>(parent, path);
        button.transform.localPosition = pos;
        button.gameObject.AddComponent<BoxCollider>().size = new Vector3(80f, 80f, 1f);
        return button;
    }

    public static bool Near(Vector3 a, Vector3 b)
    {
        // The tolerance is 0.01 units, a hundredth of a pixel.
        return Vector3.Distance(a, b) < 0.01f;
    }

    static Vector2 ToScreen(Vector2 world)
    {
        // With one unit per pixel only a shift is needed: on an 800x600 screen, world (0,100)
        // becomes screen (400,400).
        return world + new Vector2(Screen.width / 2f, Screen.height / 2f);
    }

    public static void Touch(Vector2 world, TouchPhase phase)
    {
        FrameRunner.SetTouches(new Touch(0, ToScreen(world), phase));
        FrameRunner.Step();
        // After Ended, one more frame runs with no touches, so the next step starts with the
        // finger lifted.
        if (phase == TouchPhase.Ended)
        {
            FrameRunner.SetTouches();
            FrameRunner.Step();
        }
    }

    // 按下, 依次移到各点, 松开
    public static void Drag(Vector2 from, params Vector2[] path)
    {
        Touch(from, TouchPhase.Began);
        foreach (Vector2 p in path)
        {
            Touch(p, TouchPhase.Moved);
        }
        // Releases at the last path point, or at the start point when no path is given.
        Touch(path.Length > 0 ? path[path.Length - 1] : from, TouchPhase.Ended);
    }
}
