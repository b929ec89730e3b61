/*
 * Finds a ScrollItemTemplate in the shared static dictionary by joining the keys with colons,
 * calling Dic() before each lookup and returning null when no entry matches.
 */
using System.Collections.Generic;

public partial class ScrollItemTemplate {

    protected static Dictionary<string,ScrollItemTemplate> msData = new Dictionary<string, ScrollItemTemplate>();
    protected static bool msIsInit = false;

    public static ScrollItemTemplate Tem(params object[] keys)
    {
        Dic();
        // Keys 3 and "a" give "3:a"; an empty keys array throws here.
        var result = new System.Text.StringBuilder(keys[0].ToString());
        if(keys.Length > 1)
        {
            for(int i = 1; i < keys.Length; ++i)
            {
                result.Append(":").Append(keys[i].ToString());
            }
        }
        ScrollItemTemplate template;
        if(msData.TryGetValue(result.ToString(),out template))
        {
            return template;
        }
        return null;
    }
}
