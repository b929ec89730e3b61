/*
 * Shows a single tip banner under UI Root/Screen_Top. Create reuses the object named ConnectTips
 * or instantiates the prefab, and stores the text key. Start applies the key, slides the banner to
 * its original height, holds it, then slides it up and destroys it.
 */
using UnityEngine;
using DG.Tweening;

public class ConnectTips : MonoBehaviour {

    protected UILabelAdapter mTipLabelAd;
    protected string mTipsKey;
    protected Vector3 mTipOriginPos;

    public static void ShowConnectTips(string tipsKey)
    {
        Create("Prefab/game/tips/Tips", tipsKey);
    }
    public static ConnectTips Create(string prefabPath,string tipsKey)
    {
        GameObject obj = WJUtils.FindGameObjectByName(GameObject.Find("UI Root/Screen_Top"), "ConnectTips");
        if (obj == null)
        {
            obj = WJUtils.InstantiatePrefab(prefabPath, GameObject.Find("UI Root/Screen_Top"));
            obj.name = "ConnectTips";
        }
        else if (obj.GetComponent<ConnectTips>() != null)
        {
            // 还在显示: Start 已经过了, 直接换上新的提示
            obj.GetComponent<ConnectTips>().mTipLabelAd.SetNewTemplateKey(tipsKey, true);
        }
        if (obj.GetComponent<ConnectTips>() == null)
        {
            obj.AddComponent<ConnectTips>();
        }
        // For a new instance Awake has already run but Start has not, so the key stored here is
        // applied later by Start.
        obj.GetComponent<ConnectTips>().mTipsKey = tipsKey;
        return obj.GetComponent<ConnectTips>();
        
    }
    // Use this for initialization
    protected void Awake()
    {
        mTipLabelAd = WJUtils.FindGameObjectByName(gameObject,"TipsLabel").GetComponent<UILabelAdapter>();
        mTipOriginPos = transform.localPosition;
    }
	protected void Start () 
    {
        if (!string.IsNullOrEmpty(mTipsKey))
        {
           mTipLabelAd.SetNewTemplateKey(mTipsKey, true);
        }
        gameObject.SetActive(true);
        transform.localPosition = new Vector3(0f, 100f, 0f);
        // Timeline: 0.5 s to the original y, a 1 s hold, 0.5 s up by 100, then destroy, about 2
        // seconds in all; a reused banner keeps its running timeline.
        transform.DOLocalMoveY(mTipOriginPos.y, 0.5f).OnComplete(()=>
        {
            transform.DOLocalMoveY(mTipOriginPos.y + 100f, 0.5f).SetDelay(1).OnComplete(()=>
            {
                Destroy(gameObject);
            });
           
        });
	}
}
