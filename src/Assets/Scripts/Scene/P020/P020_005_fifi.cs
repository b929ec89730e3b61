/*
 * Shows fifi with the hair pieces and decoration saved by the P005_fifi scene. On awake, each
 * child of fifi/hair whose name yields a trailing number is given the matching PNG from
 * P005_fifi's writable folder. Such a child is activated only when that image loads. Afterwards,
 * the decoration widgets stored under the P005FifiPlayerPrefs key are attached to fifi/deco.
 */
using UnityEngine;

public class P020_005_fifi : PBaseScene
{
    protected override PageNumber GetPageNum()
    {
        return PageNumber.P020_005fifi;
    }

    // Use this for initialization
    protected override void SuperAwake()
    {
        base.SuperAwake();
        AutoInitGameFinishSettel();
        GameObject hairGameObject = FindUnderAnchorGameObject("fifi/hair", AnchorType.Center);
        // The loop condition also stops at once when fifi/hair is not found.
        for (int i = 0; hairGameObject && i < hairGameObject.transform.childCount; i++)
        {
            Transform trans = hairGameObject.transform.GetChild(i);
            string sNumber = GameUtils.GetStringLastNumber(trans.name);
            // Children whose names yield no number are left untouched.
            if (string.IsNullOrEmpty(sNumber)) continue;
            int mNumber = int.Parse(sNumber);
            string mType = GameUtils.GetPetType(PetType.Fifi);
            // For a child whose number is 3, the path is the P005_fifi folder + "/" + the fifi
            // type string + "3.png".
            string path = GetWriteAbleFilePath(GetSceneName(PageNumber.P005_fifi)) + "/" + mType + mNumber + ".png";
            UITexture mTexture = trans.GetComponent<UITexture>();
            if (mTexture)
            {
                Texture2D newTexture = GameUtils.GetTexture(path);
                if (newTexture)
                {
                    // A child whose image fails to load keeps whatever active state it already
                    // had.
                    trans.gameObject.SetActive(true);
                    mTexture.mainTexture = newTexture;
                }
            }

        }
        InitHairDecorate();
    }

    protected override void SuperStart()
    {
        base.SuperStart();
    }

    protected override void SuperGameBegin()
    {
        base.SuperGameBegin();
    }

    protected override void SuperDestroy()
    {
        base.SuperDestroy();
    }

    void InitHairDecorate()
    {
        TransformPlayerPrefs tp = new TransformPlayerPrefs("P005FifiPlayerPrefs");
        if (tp != null)
        {
            LoadHairDecorate(tp, false);
        }
    }

    void LoadHairDecorate(TransformPlayerPrefs tp, bool isKiki)
    {
        // The decoration is skipped when fifi/deco is missing.
        if (tp == null) return;
        GameObject decorate = null;
        decorate = FindUnderAnchorGameObject("fifi/deco", AnchorType.Center);
        if (!decorate) return;
        tp.AddWidget2GameObject(decorate, Vector3.one, "decorate", 0);
    }
}
