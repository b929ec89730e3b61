/// <summary>
/// Holds static first-use flags for the scrolls and maps category numbers to item types; because
/// the fields are static, the flags keep their values across scene loads.
/// </summary>
public class P002KikiConfig
{
    /// <summary>
    /// Index 0 is the main scroll and 1 to 6 the child scrolls; an out-of-range read returns false,
    /// and an out-of-range write returns false without storing.
    /// </summary>
    public static bool[] m_scrollFristUseArray = new bool[]
    {
        true,
        true,
        true,
        true,
        true,
        true,
        true
    };

    public static bool GetFristUse(int index)
    {
        if (index >= 0 && index < m_scrollFristUseArray.Length)
        {
            return m_scrollFristUseArray[index];
        }
        else
        {
            return false;
        }
    }
    public static bool SetFristUse(int index, bool b)
    {
        if (index >= 0 && index < m_scrollFristUseArray.Length)
        {
            m_scrollFristUseArray[index] = b;
            return true;
        }
        else
        { return false; }
    }
    /// <summary>
    /// Categories 1 to 6 map to item types; any other number gives string.Empty.
    /// </summary>
    public static string GetTempType(int index)
    {
        switch (index)
        {
            case 1:
                return "p002_kiki_dress";
            case 2:
                return "p002_kiki_shoes";
            case 3:
                return "p002_kiki_headwear";
            case 4:
                return "p002_kiki_belt";
            case 5:
                return "p002_kiki_tail";
            case 6:
                return "p002_kiki_glasses";
            default:
                return string.Empty;
        }
    }
}
