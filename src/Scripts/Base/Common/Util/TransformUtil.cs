/*
 * Remembers a UI object's local transform and the depths of the NGUI widgets under it, and puts
 * them back later. Awake takes this snapshot before a subclass's SuperAwake runs; the properties
 * and the Save overloads can also overwrite the saved values. Restoring either assigns the values
 * at once or tweens them in a DOTween sequence whose id is this GameObject, so DOTween.Kill on the
 * GameObject stops it. Depths live in a dictionary keyed by GameObject and are never tweened.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class TransformUtil : MonoBehaviour
{
    /// <summary>
    /// Sentinel value that GetSavedDepth returns for objects with no saved depth.
    /// </summary>
    public static readonly int s_depthErr = -98765;

    public delegate void EventRestoreTransformFinish();

    // potected or private properties.
    protected Vector3 m_savedPostion;
    protected Quaternion m_savedRotation;
    protected Vector3 m_savedScale;

    /// <summary>
    /// SaveDepth fills this for each widget in the subtree; saving again overwrites existing
    /// entries.
    /// </summary>
    private Dictionary<GameObject, int> m_savedDepths = new Dictionary<GameObject, int>();

    /************
     * exposed interface.
     ************/
    public Vector3 SavedPostion
    {
        get { return m_savedPostion; }
        set { m_savedPostion = value; }
    }

    public Quaternion SavedRotation
    {
        get { return m_savedRotation; }
        set { m_savedRotation = value; }
    }

    public Vector3 SavedScale
    {
        get { return m_savedScale; }
        set { m_savedScale = value; }
    }

    /// <summary>
    /// The snapshot is taken before SuperAwake, so restoring returns to the values the object had
    /// at Awake, even if a subclass moves it in SuperAwake.
    /// </summary>
    protected void Awake()
    {
        this.SaveTransform();
        this.SuperAwake();
    }

    // super with custom component.
    protected virtual void SuperAwake()
    {
    }

    // initializing component.
    protected void Start()
    {
        this.SuperStart();
    }

    // super with custom component.
    protected virtual void SuperStart()
    {
    }

    public virtual void SaveTransform()
    {
        this.SavePosition();
        this.SaveRotation();
        this.SaveScale();
        this.SaveDepth(this.gameObject);
    }

    /// <summary>
    /// The weights 1, 3 and 5 give each combination a distinct sum. For example, position and scale
    /// differing gives 6, rotation and scale gives 8, all three gives 9 and none gives 0. The
    /// comparisons use Unity's approximate equality operators.
    /// </summary>
    public virtual int IsTransformDifferent2Saved()
    {
        int result = 0;
        if (transform.localPosition != this.m_savedPostion)
        {
            result += 1;
        }

        if (transform.localRotation != this.m_savedRotation)
        {
            result += 3;
        }

        if (transform.localScale != this.m_savedScale)
        {
            result += 5;
        }
        return result;
    }

    public virtual void RestoreSavedTransform(float t = 0.0f, bool depth = true, bool doKill = true, EventRestoreTransformFinish call = null)
    {
        if (doKill)
        {
            DOTween.Kill(this.gameObject);
        }

        // A zero or negative duration snaps every value back at once.
        if (t <= 0.0f)
        {
            this.RestoreSavedPosistion();
            this.RestoreSavedRotation();
            this.RestoreSavedScale();
        }
        else
        {
            // Move, scale and rotate are appended one after another, each lasting t, so a restore
            // with t = 0.2 takes 0.6 s in total. RotateMode.Fast takes the shortest way to the
            // saved Euler angles.
            Sequence sequence = DOTween.Sequence().SetId(this.gameObject);
            sequence
                .Append(transform.DOLocalMove(m_savedPostion, t, false))
                .Append(transform.DOScale(this.m_savedScale, t))
                .Append(transform.DOLocalRotate(this.m_savedRotation.eulerAngles, t, RotateMode.Fast));
        }

        // Depth is applied at once, even while the transform is still tweening back.
        if (depth)
        {
            this.RestoreSavedDepth(this.gameObject);
        }
    }

    /************
     * position interface.
     ************/
    public virtual void SavePosition()
    {
        // Local values are stored, matching what RestoreSavedPosistion writes back.
        this.m_savedPostion = transform.localPosition;
    }

    public virtual void SavePosition(Vector3 position)
    {
        this.m_savedPostion = position;
    }

    public virtual void RestoreSavedPosistion()
    {
        transform.localPosition = this.m_savedPostion;
    }

    /************
     * rotation interface.
     ************/
    public virtual void SaveRotation()
    {
        this.m_savedRotation = transform.localRotation;
    }

    public virtual void SaveRotation(Quaternion rotation)
    {
        this.m_savedRotation = rotation;
    }

    public virtual void RestoreSavedRotation()
    {
        transform.localRotation = this.m_savedRotation;
    }

    /************
     * scale interface.
     ************/
    public virtual void SaveScale()
    {
        this.m_savedScale = transform.localScale;
    }

    public virtual void SaveScale(Vector3 scale)
    {
        this.m_savedScale = scale;
    }

    public virtual void RestoreSavedScale()
    {
        transform.localScale = this.m_savedScale;
    }

    //递归子节点，记录Depth
    public void SaveDepth(GameObject go)
    {
        // The recursion visits the object and every descendant. Objects without a UIWidget are
        // skipped, but their children are still visited.
        UIWidget widget = go.GetComponent<UIWidget>();
        if (widget != null)
        {
            m_savedDepths[go] = widget.depth;
        }

        for (int i = 0; i < go.transform.childCount; i++)
        {
            SaveDepth(go.transform.GetChild(i).gameObject);
        }
    }

    public void RestoreSavedDepth(GameObject go)
    {
        UIWidget widget = go.GetComponent<UIWidget>();
        // Only widgets recorded earlier are changed; widgets added after SaveDepth keep their
        // current depth.
        if (widget != null && m_savedDepths.ContainsKey(go))
        {
            widget.depth = m_savedDepths[go];
        }

        for (int i = 0; i < go.transform.childCount; i++)
        {
            RestoreSavedDepth(go.transform.GetChild(i).gameObject);
        }
    }

    public int GetSavedDepth(GameObject obj)
    {
        if (obj && m_savedDepths.ContainsKey(obj))
        {
            return m_savedDepths[obj];
        }
        return s_depthErr;
    }

    /// <summary>
    /// Records only this object's current depth, without visiting children; nothing is stored if
    /// the object has no UIWidget.
    /// </summary>
    public void SetSavedDepth(GameObject obj)
    {
        if (obj)
        {
            UIWidget widget = obj.GetComponent<UIWidget>();
            if (widget)
            {
                m_savedDepths[obj] = widget.depth;
            }
        }
    }

    public void SetSavedDepth(GameObject obj, int depth)
    {
        if (obj)
        {
            m_savedDepths[obj] = depth;
        }
    }

    /// <summary>
    /// Both steps scale relative to the saved scale, not the current one, combined through
    /// GameUtils.VectorMulVector1st; the first step takes t1 and the second t2. With stopAll false,
    /// tweens already running on the object keep going alongside.
    /// </summary>
    public void ScaleAnimationFromSave(Vector3 scaleFromSave1, Vector3 scaleFromSave2, float t1, float t2, bool stopAll = true)
    {
        if (stopAll)
        {
            DOTween.Kill(this.gameObject);
        }

        Sequence sequence = DOTween.Sequence().SetId(this.gameObject);
        sequence
            .Append(transform.DOScale(GameUtils.VectorMulVector1st(m_savedScale, scaleFromSave1), t1))
            .Append(transform.DOScale(GameUtils.VectorMulVector1st(m_savedScale, scaleFromSave2), t2));
    }
}
