/// <summary>
/// 通用的回调
/// ED_Void: 无参数
/// ED_Void_F: 一个float参数 (如 Schedule 的 step 传入已经过的时间)
/// </summary>
public delegate void ED_Void();

public delegate void ED_Void_F(float value);
