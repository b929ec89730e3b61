/// <summary>
/// 页面编号, 每个页面(PBaseScene子类)对应一个
/// 注: 顺序有用, P001 到 P014 之间的是游戏页面 (PBaseScene.Awake 按区间计数)
/// </summary>
public enum PageNumber
{
    None,

    P001,
    P002_kiki,
    P002_fifi,
    P003,
    P003_kiki,
    P003_fifi,
    P003_pizza,
    P004_intro,
    P004,
    P005,
    P005_kiki,
    P005_fifi,
    P006,
    P006_kiki,
    P007,
    P008,
    P009,
    P010,
    P011,
    P012,
    P013,
    P014,

    // 结算页面
    P020_001,
    P020_003_kiki,
    P020_003_fifi,
    P020_004,
    P020_005kiki,
    P020_005fifi,
    P020_006_fifi,
    P020_008,

    P040,
    P050,
    P051,
    P052,
    P053,

    P071,
    P073,
    P074,
    P075,
    P076kiki,
    P076fifi,
}
