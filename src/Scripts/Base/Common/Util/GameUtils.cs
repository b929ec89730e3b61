using System.Collections.Generic;
using System.IO;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 游戏中常用的工具函数
/// 物体与组件, NGUI 控件与屏幕(2D 位置都是父节点下的局部坐标), 向量与字符串, 射线, 贴图
/// </summary>
public static class GameUtils
{
    public enum StringSearchType
    {
        StartWith,
        EndWith,
        Contain,
    }

    public enum PointType
    {
        x,
        y,
        z,
    }

    /// <summary> 表示没有结果的位置 </summary>
    public static readonly Vector3 ErrVector3 = new Vector3(float.MinValue, float.MinValue, float.MinValue);

    /// <summary> 没有控件时的颜色 </summary>
    public static readonly Color s_defaultColor = Color.white;

    #region 物体与组件 ----------------------------------------------------------

    /// <summary> 取得组件, 没有时添加 </summary>
    public static T AddBehaviour<T>(GameObject go) where T : Component
    {
        // Returns an existing component rather than adding a second one.
        T t = go.GetComponent<T>();
        if (t == null)
        {
            t = go.AddComponent<T>();
        }
        return t;
    }

    /// <summary> 启用/禁用组件(Behaviour, Collider) </summary>
    public static void EnableBehaviour<T>(GameObject go, bool enable) where T : Component
    {
        if (go == null)
        {
            return;
        }
        T t = go.GetComponent<T>();
        // A missing component, or a type that is neither Behaviour nor Collider, is left alone.
        if (t is Behaviour)
        {
            (t as Behaviour).enabled = enable;
        }
        else if (t is Collider)
        {
            (t as Collider).enabled = enable;
        }
    }

    public static void DestroyBehaviour<T>(GameObject go) where T : Component
    {
        // go must not be null.
        T t = go.GetComponent<T>();
        if (t != null)
        {
            Object.Destroy(t);
        }
    }

    /// <summary> 按路径找到物体, 取其组件 </summary>
    public static T GetComponent<T>(GameObject parent, string path, string separator = "/") where T : Component
    {
        GameObject go = FindGameObjectByName(parent, path, separator);
        // Null when any segment of the path is not found.
        return go != null ? go.GetComponent<T>() : null;
    }

    /// <summary> 在子孙中找组件; fromParent: 从父节点找起(包括兄弟节点) </summary>
    public static T FindComponent<T>(GameObject go, bool fromParent = false) where T : Component
    {
        // fromParent starts at the parent, so siblings are searched too. Inactive objects are
        // included.
        Transform root = fromParent && go.transform.parent != null ? go.transform.parent : go.transform;
        return root.GetComponentInChildren<T>(true);
    }

    /// <summary>
    /// 按路径查找: 路径以 separator 分隔, 每一段按 WJUtils.FindGameObjectByName 找(先直接子节点, 再更深的子孙)
    /// </summary>
    public static GameObject FindGameObjectByName(GameObject parent, string path, string separator = "/")
    {
        if (parent == null || string.IsNullOrEmpty(path))
        {
            return null;
        }
        GameObject go = parent;
        // Empty segments are dropped, so "a//b" and "/a" work. A path made only of separators
        // returns parent itself.
        foreach (string name in path.Split(new string[] { separator }, System.StringSplitOptions.RemoveEmptyEntries))
        {
            go = WJUtils.FindGameObjectByName(go, name);
            if (go == null)
            {
                return null;
            }
        }
        return go;
    }

    /// <summary> 找名字以 name 开头(或结尾, 包含)的子孙, 离 parent 近的优先 </summary>
    public static GameObject FindGameObjectStartWith(GameObject parent, string name, StringSearchType searchType = StringSearchType.StartWith)
    {
        if (parent == null)
        {
            return null;
        }
        return FindChild(parent, name, searchType);
    }

    // 广度优先查找子孙
    private static GameObject FindChild(GameObject parent, string name, StringSearchType searchType)
    {
        // Breadth first: all children are checked before any grandchild. parent itself is never
        // matched.
        Queue<Transform> queue = new Queue<Transform>();
        queue.Enqueue(parent.transform);
        while (queue.Count > 0)
        {
            foreach (Transform child in queue.Dequeue())
            {
                if (IsMatch(child.name, name, searchType))
                {
                    return child.gameObject;
                }
                queue.Enqueue(child);
            }
        }
        return null;
    }

    private static bool IsMatch(string str, string value, StringSearchType searchType)
    {
        switch (searchType)
        {
            case StringSearchType.EndWith:
                return str.EndsWith(value);
            case StringSearchType.Contain:
                return str.Contains(value);
            default:
                // Any other type falls back to StartWith.
                return str.StartsWith(value);
        }
    }

    /// <summary> 从 go 到 root(不含)的缩放之积 </summary>
    public static Vector3 GetParentTreeScale(GameObject go, GameObject root)
    {
        Vector3 scale = Vector3.one;
        // When root is null or not an ancestor, the product runs to the top of the hierarchy. For
        // example, scale 2 under a parent of 0.5 gives 1.
        for (Transform t = go.transform; t != null && (root == null || t != root.transform); t = t.parent)
        {
            scale = Vector3.Scale(scale, t.localScale);
        }
        return scale;
    }

    /// <summary> 从 go 到 root(不含)的旋转角之和 </summary>
    public static Vector3 GetParentTreeEulerAngles(GameObject go, GameObject root)
    {
        Vector3 angles = Vector3.zero;
        for (Transform t = go.transform; t != null && (root == null || t != root.transform); t = t.parent)
        {
            // Angles are added per axis, not combined as rotations. Two 200° z rotations give 400,
            // unwrapped.
            angles += t.localEulerAngles;
        }
        return angles;
    }

    public static Vector3 GetBoxColliderSize(GameObject go)
    {
        BoxCollider box = go.GetComponent<BoxCollider>();
        return box != null ? box.size : Vector3.zero;
    }

    /// <summary> 显示并播放(或停止)物体下的粒子 </summary>
    public static void VisibleParticleSystem(GameObject go, bool visible)
    {
        if (go == null)
        {
            return;
        }
        // Showing activates go, but hiding only stops the particles and leaves go active.
        if (visible)
        {
            go.SetActive(true);
        }
        foreach (ParticleSystem ps in go.GetComponentsInChildren<ParticleSystem>(true))
        {
            if (visible)
            {
                ps.Play();
            }
            else
            {
                ps.Stop();
            }
        }
    }

    public static void VisibleParticleSystem(GameObject parent, string path, bool visible = true)
    {
        VisibleParticleSystem(FindGameObjectByName(parent, path), visible);
    }

    /// <summary> 松开拖动(发 SetPressFalse 消息); includeChildren: 子孙也发 </summary>
    public static void SetPressFalse(GameObject go, bool includeChildren = true, bool requireReceiver = false)
    {
        // DontRequireReceiver by default, so objects with no SetPressFalse handler raise no error.
        SendMessageOptions options = requireReceiver ? SendMessageOptions.RequireReceiver : SendMessageOptions.DontRequireReceiver;
        if (includeChildren)
        {
            go.BroadcastMessage("SetPressFalse", null, options);
        }
        else
        {
            go.SendMessage("SetPressFalse", options);
        }
    }

    /// <summary> 能否拖动(开关碰撞体), 禁用时也松开正在按住的 </summary>
    public static void SetDragEnable(GameObject go, bool enable, bool includeChildren = true)
    {
        // Colliders on inactive children are switched too.
        Collider[] colliders = includeChildren ? go.GetComponentsInChildren<Collider>(true) : go.GetComponents<Collider>();
        foreach (Collider c in colliders)
        {
            c.enabled = enable;
        }
        // Whatever is held is released after the colliders are disabled.
        if (!enable)
        {
            SetPressFalse(go, includeChildren, false);
        }
    }

    #endregion

    #region NGUI 控件与屏幕 ------------------------------------------------------

    /// <summary> 控件大小; withScale: 乘上自己的缩放 </summary>
    public static Vector2 GetWidgetSize2D(GameObject go, bool withScale = false)
    {
        UIWidget widget = go.GetComponent<UIWidget>();
        if (widget == null)
        {
            return Vector2.zero;
        }
        Vector2 size = new Vector2(widget.width, widget.height);
        if (withScale)
        {
            // Only go's own localScale is applied; parent scales are not.
            size = Vector2.Scale(size, go.transform.localScale);
        }
        return size;
    }

    public static Vector2 GetWidgetHalfSize2D(GameObject go, bool withScale = false)
    {
        return GetWidgetSize2D(go, withScale) * 0.5f;
    }

    /// <summary> 加上和控件一样大的碰撞体 </summary>
    public static void AddWidgetCollider(GameObject go)
    {
        NGUITools.AddWidgetCollider(go);
    }

    /// <summary>
    /// 等比缩放控件, 使它放进 limit 控件的大小(乘 fill)以内
    /// </summary>
    public static void ConfineWidget(GameObject go, GameObject limit, Vector2 fill)
    {
        UIWidget widget = go.GetComponent<UIWidget>();
        UIWidget limitWidget = limit.GetComponent<UIWidget>();
        // Zero size is skipped to avoid dividing by zero.
        if (widget == null || limitWidget == null || widget.width == 0 || widget.height == 0)
        {
            return;
        }
        // Uses the smaller ratio, so the aspect ratio is kept. A widget 200×100 inside a 100×100
        // limit with fill 1 gets 0.5 and becomes 100×50. A scale above 1 enlarges, and the int
        // cast truncates.
        float scale = Mathf.Min(limitWidget.width * fill.x / widget.width, limitWidget.height * fill.y / widget.height);
        widget.width = (int)(widget.width * scale);
        widget.height = (int)(widget.height * scale);
    }

    public static void ConfineWidget(GameObject go, GameObject limit)
    {
        ConfineWidget(go, limit, Vector2.one);
    }

    /// <summary>
    /// go 要多大的缩放, 看起来才和 target 控件一样大(世界坐标下)
    /// </summary>
    public static Vector3 Widget2Scale(GameObject target, GameObject go)
    {
        // target is measured in world size. go's size is multiplied by its parent's lossyScale, so
        // the result is meant as go's localScale. A zero size axis gives 1.
        Vector3 targetSize = Vector3.Scale(GetWidgetSize2D(target), target.transform.lossyScale);
        Vector3 parentScale = go.transform.parent != null ? go.transform.parent.lossyScale : Vector3.one;
        Vector3 size = Vector3.Scale(GetWidgetSize2D(go), parentScale);
        return new Vector3(size.x != 0 ? targetSize.x / size.x : 1f, size.y != 0 ? targetSize.y / size.y : 1f, 1f);
    }

    /// <summary>
    /// 把 size 大小的设计空间缩放到 target 控件的大小
    /// </summary>
    public static Vector3 Widget2Scale(GameObject target, Vector3 size)
    {
        // Widget units only, with no transform scale. A 500×250 target with size (1000,500) gives
        // (0.5,0.5,1).
        Vector2 targetSize = GetWidgetSize2D(target);
        return new Vector3(size.x != 0 ? targetSize.x / size.x : 1f, size.y != 0 ? targetSize.y / size.y : 1f, 1f);
    }

    /// <summary>
    /// 世界坐标转成 go 父节点下的局部坐标(可直接用作 localPosition); keepZ: 保持 go 原来的 z
    /// </summary>
    public static Vector3 World2Location(GameObject go, Vector3 world, bool keepZ = true)
    {
        Transform parent = go.transform.parent;
        // With no parent, local equals world.
        Vector3 local = parent != null ? parent.InverseTransformPoint(world) : world;
        if (keepZ)
        {
            local.z = go.transform.localPosition.z;
        }
        return local;
    }

    /// <summary> go 父节点下的局部坐标转成世界坐标 </summary>
    public static Vector3 Location2World(GameObject go, Vector3 local)
    {
        Transform parent = go.transform.parent;
        return parent != null ? parent.TransformPoint(local) : local;
    }

    private static Camera GetUICamera(Camera camera)
    {
        if (camera != null)
        {
            return camera;
        }
        // Uses the given camera first, then NGUI's main camera, then Camera.main.
        return UICamera.mainCamera != null ? UICamera.mainCamera : Camera.main;
    }

    /// <summary> 屏幕左下角的世界坐标 (camera 为 null 时用 UI 相机) </summary>
    public static Vector3 GetBottomLeft(Camera camera)
    {
        // Screen z 0 is the camera plane. That gives the corner for an orthographic camera; a
        // perspective camera returns its own position.
        return GetUICamera(camera).ScreenToWorldPoint(Vector3.zero);
    }

    /// <summary> 屏幕右上角的世界坐标 </summary>
    public static Vector3 GetTopRight(Camera camera)
    {
        return GetUICamera(camera).ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0f));
    }

    /// <summary>
    /// 放到屏幕外 side 一侧(离屏幕边 width/height 远)的局部坐标, 加上 offset; apply 时设置给 go
    /// </summary>
    public static Vector3 SetTransformOutScreen2D(GameObject go, float width, float height, AnchorType side, Vector3 offset = default(Vector3), bool apply = true)
    {
        Vector3 bl = World2Location(go, GetBottomLeft(null));
        Vector3 tr = World2Location(go, GetTopRight(null));
        Vector3 pos = go.transform.localPosition;

        if (side == AnchorType.Left || side == AnchorType.TopLeft || side == AnchorType.BottomLeft)
        {
            // Min and Max keep the result right even if the parent flips an axis. A side without a
            // left or right part, such as Top, leaves x unchanged. For example, a left edge at
            // -320 with width 100 gives -420.
            pos.x = Mathf.Min(bl.x, tr.x) - width;
        }
        else if (side == AnchorType.Right || side == AnchorType.TopRight || side == AnchorType.BottomRight)
        {
            pos.x = Mathf.Max(bl.x, tr.x) + width;
        }
        if (side == AnchorType.Top || side == AnchorType.TopLeft || side == AnchorType.TopRight)
        {
            pos.y = Mathf.Max(bl.y, tr.y) + height;
        }
        else if (side == AnchorType.Bottom || side == AnchorType.BottomLeft || side == AnchorType.BottomRight)
        {
            pos.y = Mathf.Min(bl.y, tr.y) - height;
        }

        // offset is added after the side placement. With apply false the position is only
        // returned.
        pos += offset;
        if (apply)
        {
            go.transform.localPosition = pos;
        }
        return pos;
    }

    /// <summary> 设置物体下所有控件(和面板)的透明度; 物体带面板时由面板带透明度, 面板下的控件为1 </summary>
    public static void SetAlpha(GameObject go, float alpha)
    {
        if (go == null)
        {
            return;
        }
        UIPanel panel = go.GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.alpha = alpha;
        }
        foreach (UIWidget widget in go.GetComponentsInChildren<UIWidget>(true))
        {
            // When go has a panel, the panel carries the alpha and child widgets are set to 1, so
            // the alpha is not applied twice.
            widget.alpha = panel != null && widget.gameObject != go ? 1f : alpha;
        }
    }

    /// <summary> 物体下所有控件的透明度在 duration 秒内(按 ease 曲线)变到 alpha </summary>
    public static void DoAplha(GameObject go, float alpha, float duration, Ease ease = Ease.Linear)
    {
        if (go == null)
        {
            return;
        }
        foreach (UIWidget widget in go.GetComponentsInChildren<UIWidget>(true))
        {
            UIWidget w = widget;
            // The earlier tween on the same widget is killed, so repeated calls do not fight.
            // Unlike SetAlpha, a panel's alpha is not touched.
            DOTween.Kill(w);
            DOTween.To(() => w.alpha, a => w.alpha = a, alpha, duration).SetEase(ease).SetId(w);
        }
    }

    public static void SetDepth(GameObject go, int depth)
    {
        UIWidget widget = go.GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.depth = depth;
        }
        UIPanel panel = go.GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.depth = depth;
        }
    }

    /// <summary>
    /// 把 go 移到 panelRoot 下(归它的面板管); worldPositionStays: 保持世界位置
    /// </summary>
    public static void ChangeUIPanel(GameObject go, GameObject panelRoot, bool worldPositionStays)
    {
        // The object is reparented first, so GetComponentInParent finds the new panel. panelRoot's
        // own panel counts. With no panel, the object is only reparented.
        go.transform.SetParent(panelRoot.transform, worldPositionStays);
        UIPanel panel = panelRoot.GetComponentInParent<UIPanel>();
        if (panel == null)
        {
            return;
        }
        foreach (UIWidget widget in go.GetComponentsInChildren<UIWidget>(true))
        {
            panel.AddWidget(widget);
        }
    }

    public static void SpringPanelBegin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel.Begin(go, pos, strength);
    }

    /// <summary>
    /// 滚动框下显示在屏幕上的项目(T 组件; ScrollItem 还要在它列表的可见范围里), 放进 visible; 返回第一个(random 时随机一个), 没有时为 null
    /// </summary>
    public static T GetVisibleItem<T>(GameObject scroll, ref List<T> visible, bool random = false) where T : Component
    {
        if (visible == null)
        {
            visible = new List<T>();
        }
        // The caller's list is reused and cleared on every call.
        visible.Clear();
        Camera camera = GetUICamera(null);
        foreach (T item in scroll.GetComponentsInChildren<T>())
        {
            // Only active items are searched. Visibility is judged by the item's pivot, so an item
            // whose pivot is on screen counts even if the rest of it is not.
            Vector3 p = camera.WorldToViewportPoint(item.transform.position);
            ScrollItem scrollItem = item as ScrollItem;
            if (p.x >= 0f && p.x <= 1f && p.y >= 0f && p.y <= 1f && (!scrollItem || scrollItem.InVisibleRange()))
            {
                visible.Add(item);
            }
        }
        if (visible.Count == 0)
        {
            return null;
        }
        // The int Random.Range excludes its upper bound, so the index stays within the list.
        return visible[random ? Random.Range(0, visible.Count) : 0];
    }

    #endregion

    #region 向量与字符串 ---------------------------------------------------------

    /// <summary> 分量相乘 </summary>
    public static Vector4 VectorMulVector1st(Vector4 a, Vector4 b)
    {
        // Vector3 arguments become Vector4 with w 0. (2.15,1.7,1)·(468,250,0) gives
        // (1006.2,425,0).
        return new Vector4(a.x * b.x, a.y * b.y, a.z * b.z, a.w * b.w);
    }

    /// <summary> 分量相除 (除数分量为0时保留被除数) </summary>
    public static Vector4 VectorDivVector1st(Vector4 a, Vector4 b)
    {
        // (6,4) divided by (2,0) gives (3,4).
        return new Vector4(b.x != 0 ? a.x / b.x : a.x, b.y != 0 ? a.y / b.y : a.y, b.z != 0 ? a.z / b.z : a.z, b.w != 0 ? a.w / b.w : a.w);
    }

    public static Vector3 OnlySetVectorXY(float x, float y, Vector3 v)
    {
        return new Vector3(x, y, v.z);
    }

    public static Vector3 OnlySetVectorOne(float value, Vector3 v, PointType type)
    {
        switch (type)
        {
            case PointType.x: v.x = value; break;
            case PointType.y: v.y = value; break;
            default: v.z = value; break;
        }
        return v;
    }

    /// <summary> go 的局部坐标只换一个分量 </summary>
    public static Vector3 OnlySetOneTransform(GameObject go, float value, PointType type)
    {
        return OnlySetVectorOne(value, go.transform.localPosition, type);
    }

    public static Vector3 OnlyAddXYTransform(float x, float y, GameObject go)
    {
        return go.transform.localPosition + new Vector3(x, y, 0f);
    }

    /// <summary> value 与 threshold 同向, 并且绝对值不小于它 </summary>
    public static bool CompareAbs(float value, float threshold)
    {
        // (-5,-3) is true and (5,-3) is false. A zero threshold is always false.
        return value * threshold > 0f && Mathf.Abs(value) >= Mathf.Abs(threshold);
    }

    /// <summary> 从 from 指向 to 的单位方向(2D) </summary>
    public static Vector2 GetRad2D(GameObject to, GameObject from)
    {
        // z is dropped. Objects at the same point give a zero vector.
        Vector2 dir = to.transform.position - from.transform.position;
        return dir.normalized;
    }

    public static float Random0_1()
    {
        // The float Random.Range includes both 0 and 1.
        return Random.Range(0f, 1f);
    }

    /// <summary> "x,y" (或以 ; | : 分隔) 转 Vector2 </summary>
    public static Vector2 String2Vector2(string str)
    {
        // Parsed with the invariant culture, so "1.5,2" gives (1.5,2) and "3" gives (3,0). A part
        // that is not a number throws FormatException.
        string[] parts = str.Split(',', ';', '|', ':');
        float x = parts.Length > 0 ? float.Parse(parts[0], System.Globalization.CultureInfo.InvariantCulture) : 0f;
        float y = parts.Length > 1 ? float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture) : 0f;
        return new Vector2(x, y);
    }

    /// <summary> 字符串中第 index 段连续数字, 没有时为空串 </summary>
    public static string GetStringNumber(string str, int index = 0)
    {
        List<string> numbers = GetNumbers(str);
        // A negative or too large index gives "".
        return index >= 0 && index < numbers.Count ? numbers[index] : string.Empty;
    }

    /// <summary> 字符串中最后一段连续数字, 没有时为空串 </summary>
    public static string GetStringLastNumber(string str)
    {
        List<string> numbers = GetNumbers(str);
        return numbers.Count > 0 ? numbers[numbers.Count - 1] : string.Empty;
    }

    private static List<string> GetNumbers(string str)
    {
        List<string> numbers = new List<string>();
        int start = -1;
        // The loop runs one past the end, so digits at the end of the string still form a run.
        // "level_12a3" gives ["12","3"].
        for (int i = 0; i <= str.Length; i++)
        {
            bool digit = i < str.Length && char.IsDigit(str[i]);
            if (digit && start < 0)
            {
                start = i;
            }
            else if (!digit && start >= 0)
            {
                numbers.Add(str.Substring(start, i - start));
                start = -1;
            }
        }
        return numbers;
    }

    /// <summary> 宠物的名字, 用于存图的文件名 </summary>
    public static string GetPetType(PetType pet)
    {
        // The enum name in lower case.
        return pet.ToString().ToLower();
    }

    #endregion

    #region 射线 ---------------------------------------------------------------

    /// <summary> 沿 z 方向穿过 worldPos 的射线是否碰到 target 的碰撞体 </summary>
    public static bool RayCastHit2D(GameObject target, Vector3 worldPos)
    {
        if (target == null)
        {
            return false;
        }
        // 3D colliders only. The ray starts 10000 units back on z and points along +z, so
        // colliders further back than that are missed.
        Ray ray = new Ray(new Vector3(worldPos.x, worldPos.y, worldPos.z - 10000f), Vector3.forward);
        foreach (RaycastHit hit in Physics.RaycastAll(ray))
        {
            if (hit.collider.gameObject == target)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 用 go 的中心和四角(半宽 halfWidth, 半高 halfHeight)做射线, 返回 targets 中碰到次数最多的, 没有时为 null
    /// onlyActive: 只算激活的
    /// </summary>
    public static GameObject UtilRaycastHitBest2D(ref List<GameObject> targets, GameObject go, float halfWidth, float halfHeight, bool onlyActive = false)
    {
        // The points are local to go, so go's rotation and scale move the corners.
        Vector3[] points =
        {
            Vector3.zero,
            new Vector3(-halfWidth, -halfHeight, 0f),
            new Vector3(-halfWidth, halfHeight, 0f),
            new Vector3(halfWidth, halfHeight, 0f),
            new Vector3(halfWidth, -halfHeight, 0f),
        };

        GameObject best = null;
        int bestCount = 0;
        foreach (GameObject target in targets)
        {
            if (target == null || (onlyActive && !target.activeInHierarchy))
            {
                continue;
            }
            int count = 0;
            foreach (Vector3 p in points)
            {
                if (RayCastHit2D(target, go.transform.TransformPoint(p)))
                {
                    count++;
                }
            }
            // Strictly greater, so a tie keeps the earlier target. No hits returns null.
            if (count > bestCount)
            {
                best = target;
                bestCount = count;
            }
        }
        return best;
    }

    #endregion

    #region 贴图 ---------------------------------------------------------------

    /// <summary> 从文件读入贴图, 文件不存在时为 null </summary>
    public static Texture2D GetTexture(string filePath)
    {
        if (!File.Exists(filePath))
        {
            return null;
        }
        // The 2×2 size is a placeholder; LoadImage resizes the texture to the image. On failure
        // the texture is destroyed.
        Texture2D texture = new Texture2D(2, 2);
        if (!texture.LoadImage(File.ReadAllBytes(filePath)))
        {
            Object.Destroy(texture);
            return null;
        }
        texture.name = Path.GetFileNameWithoutExtension(filePath);
        return texture;
    }

    /// <summary> 把贴图存为 persistentDataPath 下的 png </summary>
    public static void SaveTextureToPersistent(Texture2D texture, string fileName)
    {
        // An existing file with this name is overwritten.
        File.WriteAllBytes(Path.Combine(Application.persistentDataPath, fileName), texture.EncodeToPNG());
    }

    /// <summary>
    /// 笔刷在 brushScale 的物体上画的大小, 对应到 canvasScale 的画布上
    /// </summary>
    public static Vector2 GetDrawScaleMatch(Vector3 brushScale, Vector3 canvasScale, Vector2 drawScale)
    {
        // For example, brush scale 2, canvas scale 4 and draw size 10 give 5. A zero canvas axis
        // keeps drawScale.
        return new Vector2(canvasScale.x != 0 ? drawScale.x * brushScale.x / canvasScale.x : drawScale.x,
            canvasScale.y != 0 ? drawScale.y * brushScale.y / canvasScale.y : drawScale.y);
    }

    #endregion
}
