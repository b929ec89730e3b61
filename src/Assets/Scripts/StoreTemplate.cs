/*
 * Holds a fixed table of store entries, each with a key, an icon name, an in-app purchase id and a
 * coin amount, kept in a static dictionary shared by all callers. Dic builds the table on its
 * first call and returns it. Lis and Tem call Dic first, so any of the three can be the first
 * call.
 */
using System.Collections.Generic;
using System.Text;
public class StoreTemplate
{
	protected static Dictionary<string,StoreTemplate> msData = new Dictionary<string,StoreTemplate>();
	protected static bool msIsInit = false;
	public string key;
	public string Icon;
	public string IapId;
	public int GetCoin;
	public StoreTemplate(){}
	/// <summary>
	/// The arguments are joined into a prefix with a trailing colon, and a colon is appended to
	/// each stored key before comparing, so only whole segments match. Lis("NoAds") builds "NoAds:"
	/// and matches only the key "NoAds". With no arguments the prefix is empty and every entry is
	/// returned. Result order follows dictionary enumeration.
	/// </summary>
	public static List<StoreTemplate> Lis(params object[] keys)
	{
		Dic();
		string rkey = string.Empty;
		foreach (var item in keys)
		{
			rkey = rkey + item.ToString() + ":";
		}
		List<StoreTemplate> data = new List<StoreTemplate>();
		foreach (var item in msData)
		{
			string itemKey = item.Key + ":";
			if (itemKey.StartsWith(rkey))
			{
				data.Add(item.Value);
			}
		}
		return data;
	}
	public static Dictionary<string,StoreTemplate> Dic()
	{
		if (!msIsInit)
		{
			// The flag is set before the entries are added, so the table is built at most once.
			// Dictionary.Add throws if a key repeats.
			msIsInit = true;
			StoreTemplate temp = new StoreTemplate();
			temp.key = "GetAll";
			temp.Icon = string.Empty;
			temp.IapId = "lb20180723kfall";
			temp.GetCoin = 0;
			msData.Add(temp.key,temp);
			temp = new StoreTemplate();
			temp.key = "NoAds";
			temp.Icon = string.Empty;
			temp.IapId = "lb20180723kfnoads";
			temp.GetCoin = 0;
			msData.Add(temp.key,temp);
			temp = new StoreTemplate();
			temp.key = "Bath Fifi";
			temp.Icon = string.Empty;
			temp.IapId = "lb20180723kfbf";
			temp.GetCoin = 0;
			msData.Add(temp.key,temp);
			temp = new StoreTemplate();
			temp.key = "Style Kiki";
			temp.Icon = string.Empty;
			temp.IapId = "lb20180723kfsk";
			temp.GetCoin = 0;
			msData.Add(temp.key,temp);
			temp = new StoreTemplate();
			temp.key = "Feed Fifi";
			temp.Icon = string.Empty;
			temp.IapId = "lb20180723kfff";
			temp.GetCoin = 0;
			msData.Add(temp.key,temp);
			temp = new StoreTemplate();
			temp.key = "Litter Box Cleanup";
			temp.Icon = string.Empty;
			temp.IapId = "lb20180723kflbc";
			temp.GetCoin = 0;
			msData.Add(temp.key,temp);
			temp = new StoreTemplate();
			temp.key = "Fifi's Teeth Care";
			temp.Icon = string.Empty;
			temp.IapId = "lb20180723kfftc";
			temp.GetCoin = 0;
			msData.Add(temp.key,temp);
			temp = new StoreTemplate();
			temp.key = "Kiki's Teeth Care";
			temp.Icon = string.Empty;
			temp.IapId = "lb20180723kfktc";
			temp.GetCoin = 0;
			msData.Add(temp.key,temp);
		}
		return msData;
	}
	/// <summary>
	/// Joins the arguments with colons and does an exact lookup, returning null on a miss. At least
	/// one argument is required because keys[0] is read unconditionally.
	/// </summary>
	public static StoreTemplate Tem(params object[] keys)
	{
		Dic();
		StringBuilder rkey = new StringBuilder(keys[0].ToString());
		if (keys.Length > 1)
		{
			for (int i = 1; i < keys.Length; i++)
			{
				rkey.Append(":").Append(keys[i].ToString());
			}
		}
		StoreTemplate data;
		if (msData.TryGetValue(rkey.ToString(),out data))
		{
			return data;
		}
		return null;
	}
}
