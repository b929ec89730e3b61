/*
 * Shows the house built in the P008 scene, plus an arm prop that can be tapped to send it out.
 * Awake loads the saved color and line textures and the chosen decorations onto the house, and
 * records the arm's local position. Start schedules the arm to accept touches after
 * m_delayAddTouch2Arm seconds. A tap, or the base class moving props off screen, runs
 * MoveArmOutScreem. That method cancels the pending schedule, disables the arm's collider, tweens
 * the arm to the recorded position and then hides it.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class P020_008 : PBaseScene
{
    protected GameObject m_arm;
    /// <summary>
    /// The arm's local position captured in Awake, used as the tween target when it leaves.
    /// </summary>
    protected Vector3 m_armOldPos = Vector3.zero;
    /// <summary>
    /// Keyed by the trailing number of each house_diy child; each value maps the trailing numbers
    /// of that child's own children, excluding "container", to their objects.
    /// </summary>
    private Dictionary<int, Dictionary<int, GameObject>> m_houseDecorateArray;

    [Header("延迟给手臂增加触摸的时间")]
    public float m_delayAddTouch2Arm = 1.65f;

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P020_008;
    }

    protected override void SuperAwake()
    {
        base.SuperAwake();
        AutoInitGameFinishSettel();
        InitHouse();
        m_arm = FindUnderAnchorGameObject("arm", AnchorType.Center);
        if (m_arm)
        {
            m_armOldPos = m_arm.transform.localPosition;
        }
    }

    protected override void SuperStart()
    {
        base.SuperStart();
        // Invoke finds the method by name, so renaming AddTouch2Arm breaks this call and the
        // CancelInvoke in MoveArmOutScreem.
        this.Invoke("AddTouch2Arm", m_delayAddTouch2Arm);
    }

    protected void AddTouch2Arm()
    {
        if (m_arm)
        {
            GameUtils.AddWidgetCollider(m_arm);
            // A new delegate component is added each time this runs, and it runs once through the
            // scheduled Invoke.
            m_arm.AddComponent<NGUIEventDelegate>().OnTouchBegin += OnArmTouchBegin;
        }
    }

    protected override void SuperGameBegin()
    {
        base.SuperGameBegin();
    }

    protected override void SuperDestroy()
    {
        base.SuperDestroy();
    }

    /// <summary>
    /// Lets the base class's prop-removal pass treat the arm as one of the props, passing the flag
    /// and callback through.
    /// </summary>
    protected override bool MoveOtherPropOutScreem(bool b, MoveRewardOutCallback call = null)
    {
        return MoveArmOutScreem(b, call);
    }

    protected void OnArmTouchBegin(NGUIEventDelegate sender)
    {
        UtilSound.Button();
        MoveArmOutScreem(false);
    }

    /// <summary>
    /// b reports whether a callback has already been claimed. When b is false and a callback is
    /// given, the callback runs after the tween and true is returned. In every other case the arm
    /// just leaves, b comes back unchanged, and the callback is not called. Without an arm, nothing
    /// moves and b is returned as is.
    /// </summary>
    protected bool MoveArmOutScreem(bool b, MoveRewardOutCallback call = null)
    {
        if (!m_arm)
        {
            return b;
        }
        // Cancelling stops a still-pending AddTouch2Arm from making the arm touchable while it
        // leaves.
        CancelInvoke("AddTouch2Arm");
        // The collider is disabled so a second tap cannot start another tween.
        GameUtils.EnableBehaviour<BoxCollider>(m_arm, false);
        if (!b && call != null)
        {
            m_arm.transform.DOLocalMove(m_armOldPos, s_moveRewardOutScreenTime).SetEase(Ease.InSine).OnComplete(delegate
            {
                call();
                m_arm.SetActive(false);
            });
            b = true;
        }
        else
        {
            m_arm.transform.DOLocalMove(m_armOldPos, s_moveRewardOutScreenTime).SetEase(Ease.InSine).OnComplete(delegate
            {
                m_arm.SetActive(false);
            });
        }
        return b;
    }

    private void InitHouse()
    {
        GameObject house = FindUnderAnchorGameObject("house", AnchorType.Center);
        if (house)
        {
            LoadHouse(house);
        }
    }

    private void LoadHouse(GameObject go)
    {
        if (!go)
        {
            return;
        }
        bool texture2DSuccesss = false;
        UITexture color = GameUtils.GetComponent<UITexture>(go, "house_color/color", "/");
        // The color and line images are applied separately, so either can load without the other.
        Texture2D newTexture = GameUtils.GetTexture(GetWriteAbleFilePath("P008") + "/color.png");
        if (color && newTexture)
        {
            texture2DSuccesss = true;
            color.mainTexture = newTexture;
        }
        newTexture = GameUtils.GetTexture(GetWriteAbleFilePath("P008") + "/line.png");
        UITexture lineTexture = GameUtils.GetComponent<UITexture>(go, "house_line/line", "/");
        if (lineTexture && newTexture)
        {
            texture2DSuccesss = true;
            lineTexture.mainTexture = newTexture;
        }
        m_houseDecorateArray = new Dictionary<int, Dictionary<int, GameObject>>();
        GameObject housediy = GameUtils.FindGameObjectByName(go, "house_diy", "/");
        for (int j = 0; j < housediy.transform.childCount; j++)
        {
            Transform parentPoint = housediy.transform.GetChild(j);
            // Two groups with the same trailing number would make Dictionary.Add throw, and the
            // same holds for two children within one group.
            int parentIndex = GetGameObjectNameLastNumber(parentPoint.gameObject);
            Dictionary<int, GameObject> childArray = new Dictionary<int, GameObject>();
            for (int k = 0; k < parentPoint.transform.childCount; k++)
            {
                Transform childPoint = parentPoint.GetChild(k);
                if ("container" == childPoint.name)
                {
                    continue;
                }
                int childIndex = GetGameObjectNameLastNumber(childPoint.gameObject);
                childArray.Add(childIndex, childPoint.gameObject);
            }
            m_houseDecorateArray.Add(parentIndex, childArray);
        }
        // One saved entry is requested per decoration group.
        PlayerPrefsControl diyHouse = new PlayerPrefsControl("P008", m_houseDecorateArray.Count);
        diyHouse.ReadAll(true);
        List<DIYPlayerPrefs> diyHousesList = diyHouse.List;
        // Entry i - 1 in the saved list is applied to group key i, so the groups must be numbered
        // from 1 upward to match.
        for (int i = 1; i <= diyHousesList.Count; i++)
        {
            DIYPlayerPrefs prefs = diyHousesList[i - 1];
            // Only entries not flagged dirty activate their chosen decoration; the others leave
            // every piece of that group in its authored state.
            if (!prefs.IsDirty)
            {
                GameObject goDeco = GetHouseDecorate(i, prefs.m_selectIndex);
                if (goDeco)
                {
                    goDeco.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Returns null when either the group or the index is unknown, so saved choices that do not
    /// match the scene are ignored.
    /// </summary>
    private GameObject GetHouseDecorate(int parent, int index)
    {
        if (!m_houseDecorateArray.ContainsKey(parent))
        {
            return null;
        }
        Dictionary<int, GameObject> childs = m_houseDecorateArray[parent];
        if (!childs.ContainsKey(index))
        {
            return null;
        }
        return childs[index];
    }
}
