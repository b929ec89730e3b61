/// <summary>
/// 奖励物品移入屏幕的初始方向
/// </summary>
public enum MoveInitDir
{
    Up,
    Down,
    Left,
    Right,
}
