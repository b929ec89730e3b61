/// <summary>
/// 弹出菜单(PopupMenu)上的按钮种类, 同其按钮 but_take_photo, but_home, but_store ...
/// PBaseScene.OnPopupUIClicked 按它处理
/// </summary>
public enum UIButtonType
{
    TakePhoto,
    Home,
    Store,
    MenuOpen,
    Music,
    MoreGame,
    Info,
    GameCenter,
}
