using System;
using System.Collections.Generic;

public partial class ScrollItemTemplate
{
    public string key;

    public string Type;

    public bool CanDrag;

    public bool IsPaintbrush;

    public string filePath;

    public string Icon;

    public string IconDrag;

    public bool CanMultipleChoice;

    public string LockType;

    public bool IsLocked;

    public bool CanGetFree;

    public int GoldCosted;

    public string IconScale;

    public string IconPosition;

    public string FrameAlpha;

    public string TipsIconScale;

    public string TipsIconPosition;

    public string PointName;

    protected static Dictionary<string, ScrollItemTemplate> msData;

    public static List<ScrollItemTemplate> Lis(params object[] keys)
    {
        ScrollItemTemplate.Dic();
        string text = string.Empty;
        foreach (object obj in keys)
        {
            text = text + obj.ToString() + ":";
        }
        List<ScrollItemTemplate> list = new List<ScrollItemTemplate>();
        foreach (KeyValuePair<string, ScrollItemTemplate> keyValuePair in ScrollItemTemplate.msData)
        {
            if ((keyValuePair.Key.ToString() + ":").StartsWith(text))
            {
                list.Add(keyValuePair.Value);
            }
        }
        return list;
    }
}
