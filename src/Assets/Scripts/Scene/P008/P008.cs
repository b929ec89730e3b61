/*
 * Scene entry for P008: reports its page number, starts the step chain and keeps its save files in
 * a P008 folder. SuperStart begins at GameStep, ending the earlier steps in debug mode so they
 * tidy up without scheduling what follows.
 */
using UnityEngine;
using DG.Tweening;

public partial class P008 : PBaseScene
{

    /// <summary>
    /// 1 to 7 picks the starting step; any other value starts none.
    /// </summary>
    [Header("Debug--->可以直接跳到游戏的第几步")]
    public int GameStep = 1;

    [Header("Tips出现的时间")]
    public float m_utilTipsTime = 3;

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P008;
    }

    protected override void SuperAwake()
    {
        base.SuperAwake();
    }

    protected override void SuperStart()
    {
        base.SuperStart();

        if (GameStep == 1)
        {
            InitGame1();
        }
        else if (GameStep == 2)
        {
            EndGame1(true);
            InitGame2();
        }
        else if (GameStep == 3)
        {
            EndGame1(true);
            EndGame2(true);
            InitGame3();
        }
        else if (GameStep == 4)
        {
            EndGame1(true);
            EndGame2(true);
            EndGame3(true);
            InitGame4();
        }
        else if (GameStep == 5)
        {
            EndGame1(true);
            EndGame2(true);
            EndGame3(true);
            EndGame4(true);
            InitGame5();
        }
        else if (GameStep == 6)
        {
            EndGame1(true);
            EndGame2(true);
            EndGame3(true);
            EndGame4(true);
            EndGame5(true);
            InitGame6();
        }
        else if (GameStep == 7)
        {
            EndGame1(true);
            EndGame2(true);
            EndGame3(true);
            EndGame4(true);
            EndGame5(true);
            EndGame6(true);
            InitGame7();
        }

        // The opening voice line plays whatever step is chosen.
        Common.PlaySoundEffect("P008:vo-lets-restore-pet-house-throw-these-away");

    }

    protected override void SuperGameBegin()
    {
        base.SuperGameBegin();
    }

    protected override void SuperDestroy()
    {
        base.SuperDestroy();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Files go in the P008 folder of the base writable path: color.png becomes that folder path +
    /// "/color.png".
    /// </summary>
    public override string GetWriteAbleFilePath(string fileName = "")
    {
        return base.GetWriteAbleFilePath(m_floderName) + "/" + fileName;
    }

}
