/// <summary>
/// Holds eight static flags shared across the program, all starting true. A read outside the range
/// returns false, and a write outside it is ignored and returns false.
/// </summary>
public class P008Config
{
    public static bool[] m_scrollFristUseArray = new bool[] { true, true, true, true, true, true, true, true };

    public static bool GetFristUse(int index)
    {
        if (index >= 0 && index < m_scrollFristUseArray.Length)
        {
            return m_scrollFristUseArray[index];
        }
        return false;
    }

    public static bool SetFristUse(int index, bool b)
    {
        if (index >= 0 && index < m_scrollFristUseArray.Length)
        {
            m_scrollFristUseArray[index] = b;
            return true;
        }
        return false;
    }
}
