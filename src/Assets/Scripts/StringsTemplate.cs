/*
 * Holds a fixed table of display texts looked up by key, kept in a static dictionary shared by all
 * callers and filled on first use. Dic builds the table once and returns it. Lis and Tem call Dic
 * first, so no separate setup call is needed. Tem returns the single entry whose key equals its
 * colon-joined arguments. Lis returns every entry whose key begins with those arguments as whole
 * colon-separated segments.
 */
using System.Collections.Generic;
using System.Text;
public class StringsTemplate
{
	protected static Dictionary<string,StringsTemplate> msData = new Dictionary<string,StringsTemplate>();
	protected static bool msIsInit = false;
	public string key;
	public string text;
	public StringsTemplate(){}
	/// <summary>
	/// No key in this table contains a colon. So Lis with one argument returns at most the entry
	/// with exactly that key, Lis with two or more arguments returns nothing, and Lis with no
	/// arguments returns every entry. For example, Lis("P040") builds the prefix "P040:", which no
	/// key matches, so it does not return the P040_day entries.
	/// </summary>
	public static List<StringsTemplate> Lis(params object[] keys)
	{
		Dic();
		string rkey = string.Empty;
		foreach (var item in keys)
		{
			rkey = rkey + item.ToString() + ":";
		}
		List<StringsTemplate> data = new List<StringsTemplate>();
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
	public static Dictionary<string,StringsTemplate> Dic()
	{
		if (!msIsInit)
		{
			// The flag is raised before filling, so the entries are added only once. Any key added
			// twice here would make Dictionary.Add throw on the first call.
			msIsInit = true;
			StringsTemplate temp = new StringsTemplate();
			temp.key = "Share";
			temp.text = "分享";
			msData.Add(temp.key,temp);
			temp = new StringsTemplate();
			temp.key = "Email";
			temp.text = "邮件";
			msData.Add(temp.key,temp);
			temp = new StringsTemplate();
			temp.key = "Photos";
			temp.text = "相册";
			msData.Add(temp.key,temp);
			temp = new StringsTemplate();
			temp.key = "Info";
			temp.text = "信息";
			msData.Add(temp.key,temp);
			temp = new StringsTemplate();
			temp.key = "contactUs";
			temp.text = "联系我们";
			msData.Add(temp.key,temp);
			temp = new StringsTemplate();
			temp.key = "likeUs";
			temp.text = "关注我们";
			msData.Add(temp.key,temp);
			temp = new StringsTemplate();
			temp.key = "rateUs";
			temp.text = "为我们点赞";
			msData.Add(temp.key,temp);
			temp = new StringsTemplate();
			temp.key = "Next";
			temp.text = "继续";
			msData.Add(temp.key,temp);
			temp = new StringsTemplate();
			temp.key = "Getfree";
			temp.text = "免费获得";
			msData.Add(temp.key,temp);
			temp = new StringsTemplate();
			temp.key = "P040_collect";
			temp.text = "领取奖励";
			msData.Add(temp.key,temp);
			temp = new StringsTemplate();
			// The seven day keys are plain strings ending in a digit. Tem("P040_day", 3) would
			// look up "P040_day:3" and return null, so the caller must build "P040_day3" itself.
			temp.key = "P040_day1";
			temp.text = "第1天";
			msData.Add(temp.key,temp);
			temp = new StringsTemplate();
			temp.key = "P040_day2";
			temp.text = "第2天";
			msData.Add(temp.key,temp);
			temp = new StringsTemplate();
			temp.key = "P040_day3";
			temp.text = "第3天";
			msData.Add(temp.key,temp);
			temp = new StringsTemplate();
			temp.key = "P040_day4";
			temp.text = "第4天";
			msData.Add(temp.key,temp);
			temp = new StringsTemplate();
			temp.key = "P040_day5";
			temp.text = "第5天";
			msData.Add(temp.key,temp);
			temp = new StringsTemplate();
			temp.key = "P040_day6";
			temp.text = "第6天";
			msData.Add(temp.key,temp);
			temp = new StringsTemplate();
			temp.key = "P040_day7";
			temp.text = "第7天";
			msData.Add(temp.key,temp);
			temp = new StringsTemplate();
			// This key carries the same text as P040_collect. Store_getall and Showstore_getall,
			// and Getfree and Store_getfree, also share texts under distinct keys. Editing one of
			// these texts does not change its twin.
			temp.key = "P052_LevelUp";
			temp.text = "领取奖励";
			msData.Add(temp.key,temp);
			temp = new StringsTemplate();
			temp.key = "Tips_1";
			temp.text = "广告还未准备就绪，请稍后再试。";
			msData.Add(temp.key,temp);
			temp = new StringsTemplate();
			temp.key = "Tips_2";
			temp.text = "无法连接网络，请稍后再试。";
			msData.Add(temp.key,temp);
			temp = new StringsTemplate();
			temp.key = "Store_getall";
			temp.text = "解锁全部游戏内容,并移除广告";
			msData.Add(temp.key,temp);
			temp = new StringsTemplate();
			temp.key = "Store_noads";
			temp.text = "移除广告";
			msData.Add(temp.key,temp);
			temp = new StringsTemplate();
			temp.key = "Store_restore";
			temp.text = "恢复购买";
			msData.Add(temp.key,temp);
			temp = new StringsTemplate();
			temp.key = "Store_buy";
			temp.text = "解锁";
			msData.Add(temp.key,temp);
			temp = new StringsTemplate();
			temp.key = "Store_getfree";
			temp.text = "免费获得";
			msData.Add(temp.key,temp);
			temp = new StringsTemplate();
			temp.key = "Store_p004";
			temp.text = "菲菲洗澡";
			msData.Add(temp.key,temp);
			temp = new StringsTemplate();
			temp.key = "Store_p005";
			temp.text = "琪琪装扮";
			msData.Add(temp.key,temp);
			temp = new StringsTemplate();
			temp.key = "Store_p003";
			temp.text = "喂食菲菲";
			msData.Add(temp.key,temp);
			temp = new StringsTemplate();
			temp.key = "Store_p001";
			temp.text = "清理猫砂盆";
			msData.Add(temp.key,temp);
			temp = new StringsTemplate();
			temp.key = "Store_p006_fifi";
			temp.text = "菲菲刷牙";
			msData.Add(temp.key,temp);
			temp = new StringsTemplate();
			temp.key = "Store_p006_kiki";
			temp.text = "琪琪刷牙";
			msData.Add(temp.key,temp);
			temp = new StringsTemplate();
			temp.key = "Showstore_getall";
			temp.text = "解锁全部游戏内容,并移除广告";
			msData.Add(temp.key,temp);
			temp = new StringsTemplate();
			temp.key = "Showstore_buy";
			temp.text = "解锁此游戏";
			msData.Add(temp.key,temp);
			temp = new StringsTemplate();
			temp.key = "Showstore_watchads";
			temp.text = " 观看视频解锁";
			msData.Add(temp.key,temp);
			temp = new StringsTemplate();
			temp.key = "TipsPop_buy";
			temp.text = "兑换";
			msData.Add(temp.key,temp);
			temp = new StringsTemplate();
			temp.key = "TipsPop_cancel";
			temp.text = "取消";
			msData.Add(temp.key,temp);
			temp = new StringsTemplate();
			temp.key = "TipsPop_tips";
			temp.text = "你没有足够的金币！";
			msData.Add(temp.key,temp);
		}
		return msData;
	}
	/// <summary>
	/// Returns null when the key is absent, so callers reading text must handle a missing entry.
	/// Calling it with no arguments throws, because keys[0] is read unconditionally.
	/// </summary>
	public static StringsTemplate Tem(params object[] keys)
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
		StringsTemplate data;
		if (msData.TryGetValue(rkey.ToString(),out data))
		{
			return data;
		}
		return null;
	}
}
