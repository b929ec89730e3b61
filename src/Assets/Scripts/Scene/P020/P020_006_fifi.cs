using UnityEngine;

public class P020_006_fifi : PBaseScene
{
    protected override PageNumber GetPageNum()
    {
        return PageNumber.P020_006_fifi;
    }

    // Use this for initialization
    protected override void SuperAwake()
    {
        base.SuperAwake();
        // Beyond the base scene, this page only needs the game-finish setup; other overrides just
        // forward.
        AutoInitGameFinishSettel();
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
