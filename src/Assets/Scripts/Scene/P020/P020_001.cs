/*
 * Scene page that sets up the base class's game-finish handling on awake. It then replaces the
 * house_up texture with the color.png saved in P001's writable folder. Its other hooks only call
 * the base.
 */
using UnityEngine;

public class P020_001 : PBaseScene {
    protected override PageNumber GetPageNum()
    {
        return PageNumber.P020_001;
    }

    // Use this for initialization
    protected override void SuperAwake()
    {
        base.SuperAwake();
        AutoInitGameFinishSettel();
        UITexture writer = GameUtils.GetComponent<UITexture>(mCenter, "shitHouse/house_up", "/");
        Texture2D newTexture = GameUtils.GetTexture(GetWriteAbleFilePath("P001") + "/color.png");
        // The texture is replaced only when both the image and the widget are found; otherwise the
        // scene keeps its authored texture.
        if (newTexture && writer && writer)
        {
            writer.mainTexture = newTexture;
        }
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
}
