/// <summary>
/// 屏幕上的方位, 同 UIAnchor.Side
/// </summary>
public enum AnchorType
{
    BottomLeft,
    Left,
    TopLeft,
    Top,
    TopRight,
    Right,
    BottomRight,
    Bottom,
    Center,
}
