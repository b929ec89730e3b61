/*
 * Holds a fixed table of sound settings in code and answers lookups against it. Dic fills the
 * shared static dictionary msData once, on the first call to any of the three static methods,
 * using the msIsInit flag, and then returns it. Lis and Tem both call Dic first, so callers never
 * have to set anything up. Every entry is stored under a colon-joined key such as BGM:001. Tem
 * joins its arguments with colons and does one exact lookup, while Lis joins them with a trailing
 * colon and collects every entry whose key starts with that prefix. Both hand back the cached
 * instances themselves, so a change to a returned object's fields shows up in every later lookup.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Each instance is one row of the sound table, holding the settings kept under one key. All rows
/// live in the static msData dictionary and are shared by every caller. Their fields are public and
/// writable, and nothing copies them on the way out, so any edit made through a returned reference
/// changes the cached row for the rest of the program.
/// </summary>
public class SoundTemplate
{
	/// <summary>
	/// Shared cache of every row, filled only inside Dic and keyed by each row's key field. It uses
	/// the default string comparer, which is ordinal and case-sensitive, so "p006_choice:..." and
	/// "P006_choice:..." are different keys. Dic returns this same object rather than a copy, so a
	/// caller that adds or removes items changes what Lis and Tem see afterwards.
	/// </summary>
	protected static Dictionary<string, SoundTemplate> msData = new Dictionary<string, SoundTemplate>();

	/// <summary>
	/// False until the first Dic call and never reset afterwards. Dic sets it before running any
	/// Add, so the long fill block runs at most once for the lifetime of the static state, however
	/// many times Dic, Lis or Tem are called.
	/// </summary>
	protected static bool msIsInit = false;

	/// <summary>
	/// Has the "Group:item" form, for example "P001:wipe". The dictionary key is taken from this
	/// field at the moment of Add, so assigning a new value here later does not re-key the row.
	/// Afterwards the field and the dictionary key simply disagree.
	/// </summary>
	public string key;

	/// <summary>
	/// Holds either a single name or several names joined by colons, as in
	/// "coin_ding_1:coin_ding_2:coin_ding_3". It need not match the item part of the key: the row
	/// stored under "P050:click_kiki" has Name "sound_cat".
	/// </summary>
	public string Name;

	/// <summary>
	/// Every row in the table uses 1, except the Effect:particle_coreect_1 row, which uses 0.8.
	/// </summary>
	public float Volume;

	/// <summary>
	/// Zero for most rows. The nonzero values in the table are 0.2, 0.35, 0.5, 0.85 and 1.5, and
	/// 1.5 is the largest. The units are not stated in this code.
	/// </summary>
	public float Delay;

	/// <summary>
	/// True for the six BGM rows and for rows such as P001:spray_water, P003_pizza:zizi and
	/// P005:wind_dryer. False for the one-shot rows.
	/// </summary>
	public bool IsLoop;

	/// <summary>
	/// Takes one of three shapes: empty, the row's own key (as in "Common:encourage"), or several
	/// keys separated by commas (as in "P050:title,P050:click_title"). The separator is a comma
	/// rather than a colon because every key already contains a colon.
	/// </summary>
	public string MutexSoundID;

	/// <summary>
	/// Either empty or a single key. The key can belong to another row (P001:spade_litter points at
	/// P001:droptrash_2) or to the row itself (P004:click_bubble). Only the string is stored, so
	/// the target row does not need to exist yet when this row is added.
	/// </summary>
	public string MutexAndStopSoundID;

	/// <summary>
	/// Leaves every field at its default: null strings, zero floats and false. All rows in the
	/// table set all seven fields through an object initializer, so the cached rows have empty
	/// strings rather than nulls. An instance built elsewhere with this constructor has null
	/// strings until they are assigned.
	/// </summary>
	public SoundTemplate()
	{
	}

	/// <summary>
	/// Returns every row whose key starts with the given segments, matched as whole colon-separated
	/// parts. For example, Lis("P003_kiki") builds the prefix "P003_kiki:" and collects all
	/// P003_kiki rows. Passing a whole key, as in Lis("P001","wipe") or Lis("P001:wipe"), returns
	/// just that row, and not P001:wipe_bubble.
	/// </summary>
	public static List<SoundTemplate> Lis(params object[] keys)
	{
		// Ensures msData is filled before it is searched. Without this call, the first Lis in a
		// run would scan an empty dictionary and return nothing.
		SoundTemplate.Dic();
		// The prefix starts empty, so calling Lis with no arguments leaves it empty. Every key
		// passes a StartsWith test against an empty prefix, so that call returns the whole table.
		string rkey = string.Empty;
		for (int i = 0; i < keys.Length; i++)
		{
			// Each segment is followed by a colon, so Lis("P001","wipe") builds "P001:wipe:".
			// Arguments go through ToString, so a null element throws a NullReferenceException
			// here, and a number is turned into its plain digits.
			rkey = string.Concat(rkey, keys[i].ToString(), ":");
		}
		// A new list is built on every call, so callers can add to it or remove from it without
		// touching msData. The rows inside it, however, are the shared cached instances.
		List<SoundTemplate> soundTemplates = new List<SoundTemplate>();
		// The results come out in the dictionary's enumeration order. The method does not sort
		// them, so callers should not rely on any position within the list.
		foreach (KeyValuePair<string, SoundTemplate> keyValuePair in SoundTemplate.msData)
		{
			// A colon is added to the end of each key so that the prefix can only end on a segment
			// boundary. Traced: "P001:wipe_bubble" becomes "P001:wipe_bubble:", which does not
			// start with "P001:wipe:". "P001:wipe" becomes "P001:wipe:", which does. The same rule
			// is why Lis("P020") picks up "P020:broken" but not "P020_p001:...", and why
			// Lis("P003") matches nothing: no key begins with "P003:".
			if (string.Concat(keyValuePair.Key.ToString(), ":").StartsWith(rkey))
			{
				soundTemplates.Add(keyValuePair.Value);
			}
		}
		// Returns an empty list, never null, when no key matches.
		return soundTemplates;
	}

	/// <summary>
	/// Fills msData on the first call only, then returns that same dictionary on every call. The
	/// table has 213 Add calls in a fixed order. Lis and Tem both route through here, so whichever
	/// of the three methods runs first pays the cost of the fill.
	/// </summary>
	public static Dictionary<string, SoundTemplate> Dic()
	{
		// After the first call this check skips the whole block, so later calls cost only the flag
		// test and the return.
		if (!SoundTemplate.msIsInit)
		{
			// The flag is set before the first Add, so a second entry into Dic while the adds are
			// still running would not start the fill again.
			SoundTemplate.msIsInit = true;
			// This first row begins the BGM group. Its MutexSoundID and MutexAndStopSoundID are
			// string.Empty rather than null, which is the pattern used by every row that has no
			// link.
			SoundTemplate soundTemplate = new SoundTemplate()
			{
				key = "BGM:001",
				Name = "bgm_001",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			// Dictionary.Add throws ArgumentException when a key is already present. Any new row
			// must therefore use a key that no other row in this block uses.
			SoundTemplate.msData.Add(soundTemplate.key, soundTemplate);
			// BGM:002 through BGM:006 repeat BGM:001's settings: Volume 1, Delay 0 and IsLoop
			// true. Lis("BGM") returns these six rows, because no other key starts with "BGM:".
			// Tem("BGM","002") finds this row, but Tem("BGM", 2) builds "BGM:2" and misses it.
			SoundTemplate soundTemplate1 = new SoundTemplate()
			{
				key = "BGM:002",
				Name = "bgm_002",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate1.key, soundTemplate1);
			SoundTemplate soundTemplate2 = new SoundTemplate()
			{
				key = "BGM:003",
				Name = "bgm_003",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate2.key, soundTemplate2);
			SoundTemplate soundTemplate3 = new SoundTemplate()
			{
				key = "BGM:004",
				Name = "bgm_004",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate3.key, soundTemplate3);
			SoundTemplate soundTemplate4 = new SoundTemplate()
			{
				key = "BGM:005",
				Name = "bgm_005",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate4.key, soundTemplate4);
			SoundTemplate soundTemplate5 = new SoundTemplate()
			{
				key = "BGM:006",
				Name = "bgm_006",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate5.key, soundTemplate5);
			// First row of the Common group. Common:popup, Common:close and Common:clock are added
			// at the very end of the block, yet Lis("Common") still includes them, because
			// matching depends on the key prefix and not on where a row was added.
			SoundTemplate soundTemplate6 = new SoundTemplate()
			{
				key = "Common:button",
				Name = "button",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate6.key, soundTemplate6);
			// The only Common row with a nonzero Delay (0.5). Every other Common row uses 0.
			SoundTemplate soundTemplate7 = new SoundTemplate()
			{
				key = "Common:organ",
				Name = "organ",
				Volume = 1f,
				Delay = 0.5f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate7.key, soundTemplate7);
			SoundTemplate soundTemplate8 = new SoundTemplate()
			{
				key = "Common:diamond",
				Name = "diamond",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate8.key, soundTemplate8);
			// Name lists three names separated by colons, while the key's own colon splits only
			// the group from the item. Splitting Name on ':' gives three parts; splitting the key
			// gives two.
			SoundTemplate soundTemplate9 = new SoundTemplate()
			{
				key = "Common:coin_ding",
				Name = "coin_ding_1:coin_ding_2:coin_ding_3",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			// Sits next to Common:coin_ding. The two keys differ only after the group segment, so
			// each can be found exactly with Tem, and both come back from Lis("Common").
			SoundTemplate.msData.Add(soundTemplate9.key, soundTemplate9);
			SoundTemplate soundTemplate10 = new SoundTemplate()
			{
				key = "Common:coin_get",
				Name = "coin_get",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate10.key, soundTemplate10);
			SoundTemplate soundTemplate11 = new SoundTemplate()
			{
				key = "Common:droptrash",
				Name = "droptrash",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate11.key, soundTemplate11);
			SoundTemplate soundTemplate12 = new SoundTemplate()
			{
				key = "Common:buyOk",
				Name = "buyOk",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate12.key, soundTemplate12);
			// Name joins 18 names with colons. MutexSoundID holds this row's own key, which is the
			// only link this row has.
			SoundTemplate soundTemplate13 = new SoundTemplate()
			{
				key = "Common:encourage",
				Name = "vo-you-got-style:vo-super:vo-this-looks-great:vo-shes-adorable:vo-perfect:vo-ooops:vo-nice:vo-much-better:vo-lovely:vo-looks-great:vo-like-princess:vo-laugh:vo-i-love-it:vo-how-cute:vo-how-cool:vo-cool:vo-awesome:vo-are-you-stylist",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = "Common:encourage",
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate13.key, soundTemplate13);
			// The key is spelled "particle_coreect_1". Because lookups are exact string matches,
			// Tem must receive this spelling exactly.
			SoundTemplate soundTemplate14 = new SoundTemplate()
			{
				key = "Effect:particle_coreect_1",
				Name = "particle_coreect_1",
				Volume = 0.8f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate14.key, soundTemplate14);
			// This row's key is the target of P040:yeah's MutexAndStopSoundID, so that reference
			// must be kept in step if this key is ever renamed.
			SoundTemplate soundTemplate15 = new SoundTemplate()
			{
				key = "P040:vo-come-back-every-day-and-collect-daily-bonus",
				Name = "vo-come-back-every-day-and-collect-daily-bonus",
				Volume = 1f,
				Delay = 0.5f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate15.key, soundTemplate15);
			// MutexSoundID names this row's own key and nothing else.
			SoundTemplate soundTemplate16 = new SoundTemplate()
			{
				key = "P040:click_teddy",
				Name = "click_teddy",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = "P040:click_teddy",
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate16.key, soundTemplate16);
			// Sets both link fields: MutexSoundID to its own key, and MutexAndStopSoundID to the
			// P040 voice row added just above. P052:yeah has the same Name "yeah", but it is a
			// separate instance under a different key.
			SoundTemplate soundTemplate17 = new SoundTemplate()
			{
				key = "P040:yeah",
				Name = "yeah",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = "P040:yeah",
				MutexAndStopSoundID = "P040:vo-come-back-every-day-and-collect-daily-bonus"
			};
			SoundTemplate.msData.Add(soundTemplate17.key, soundTemplate17);
			// Has no links of its own. Even so, the three P050 click rows below each list
			// "P050:title" in their MutexSoundID, so renaming this key would leave those strings
			// pointing at nothing.
			SoundTemplate soundTemplate18 = new SoundTemplate()
			{
				key = "P050:title",
				Name = "title",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate18.key, soundTemplate18);
			// MutexSoundID is a comma list of two keys: P050:title and this row's own key.
			SoundTemplate soundTemplate19 = new SoundTemplate()
			{
				key = "P050:click_title",
				Name = "click_title",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = "P050:title,P050:click_title",
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate19.key, soundTemplate19);
			// Lookups by "P050:click_kiki" return Name "sound_cat". The Name here is not derived
			// from the key. MutexSoundID lists P050:title and this row's own key.
			SoundTemplate soundTemplate20 = new SoundTemplate()
			{
				key = "P050:click_kiki",
				Name = "sound_cat",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = "P050:title,P050:click_kiki",
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate20.key, soundTemplate20);
			// Follows the same pattern as P050:click_kiki: Name "sound_dog", plus a two-key
			// MutexSoundID made of P050:title and its own key.
			SoundTemplate soundTemplate21 = new SoundTemplate()
			{
				key = "P050:click_fifi",
				Name = "sound_dog",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = "P050:title,P050:click_fifi",
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate21.key, soundTemplate21);
			// Only one key starts with "P051:", so Lis("P051") returns a single-row list.
			SoundTemplate soundTemplate22 = new SoundTemplate()
			{
				key = "P051:vo-lets-play",
				Name = "vo-lets-play",
				Volume = 1f,
				Delay = 0.5f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate22.key, soundTemplate22);
			// One of the P052 rows. Its 0.5 Delay matches the other P040 to P053 voice rows in
			// this part of the table.
			SoundTemplate soundTemplate23 = new SoundTemplate()
			{
				key = "P052:vo-more-you-play-more-presents-you-get",
				Name = "vo-more-you-play-more-presents-you-get",
				Volume = 1f,
				Delay = 0.5f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate23.key, soundTemplate23);
			// P052 row with default settings and no links.
			SoundTemplate soundTemplate24 = new SoundTemplate()
			{
				key = "P052:duang",
				Name = "duang",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate24.key, soundTemplate24);
			// MutexSoundID is its own key. Unlike P040:yeah, this row leaves MutexAndStopSoundID
			// empty.
			SoundTemplate soundTemplate25 = new SoundTemplate()
			{
				key = "P052:yeah",
				Name = "yeah",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = "P052:yeah",
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate25.key, soundTemplate25);
			// Only one key starts with "P053:", so Lis("P053") returns one row.
			SoundTemplate soundTemplate26 = new SoundTemplate()
			{
				key = "P053:vo-watch-the-video-and-get-coins",
				Name = "vo-watch-the-video-and-get-coins",
				Volume = 1f,
				Delay = 0.5f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate26.key, soundTemplate26);
			// Start of the P001 group. Lis("P001") returns these rows but not "P020_p001:...",
			// because that key does not begin with "P001:".
			SoundTemplate soundTemplate27 = new SoundTemplate()
			{
				key = "P001:sound_cat4",
				Name = "sound_cat4",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate27.key, soundTemplate27);
			SoundTemplate soundTemplate28 = new SoundTemplate()
			{
				key = "P001:vo-ew-clean-this-litter-box",
				Name = "vo-ew-clean-this-litter-box",
				Volume = 1f,
				Delay = 0.5f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate28.key, soundTemplate28);
			SoundTemplate soundTemplate29 = new SoundTemplate()
			{
				key = "P001:vo-throw-it-away-please",
				Name = "vo-throw-it-away-please",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate29.key, soundTemplate29);
			SoundTemplate soundTemplate30 = new SoundTemplate()
			{
				key = "P001:click_shit",
				Name = "click_shit",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate30.key, soundTemplate30);
			SoundTemplate soundTemplate31 = new SoundTemplate()
			{
				key = "P001:vo-throw-out-the-old-litter",
				Name = "vo-throw-out-the-old-litter",
				Volume = 1f,
				Delay = 0.5f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate31.key, soundTemplate31);
			// MutexAndStopSoundID points at P001:droptrash_2, and the next row points straight
			// back here. The two rows reference each other.
			SoundTemplate soundTemplate32 = new SoundTemplate()
			{
				key = "P001:spade_litter",
				Name = "spade_litter",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = "P001:droptrash_2"
			};
			SoundTemplate.msData.Add(soundTemplate32.key, soundTemplate32);
			// Completes the two-way link with P001:spade_litter. Each row's MutexAndStopSoundID
			// names the other.
			SoundTemplate soundTemplate33 = new SoundTemplate()
			{
				key = "P001:droptrash_2",
				Name = "droptrash_2",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = "P001:spade_litter"
			};
			SoundTemplate.msData.Add(soundTemplate33.key, soundTemplate33);
			SoundTemplate soundTemplate34 = new SoundTemplate()
			{
				key = "P001:vo-spray-on-some-cleaner",
				Name = "vo-spray-on-some-cleaner",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate34.key, soundTemplate34);
			// IsLoop is true. It sits among the looping P001 rows: spray_water, wipe_bubble,
			// pipe_water, wipe, polish and cat_litter.
			SoundTemplate soundTemplate35 = new SoundTemplate()
			{
				key = "P001:spray_water",
				Name = "spray_water",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate35.key, soundTemplate35);
			SoundTemplate soundTemplate36 = new SoundTemplate()
			{
				key = "P001:vo-use-sponge-please",
				Name = "vo-use-sponge-please",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate36.key, soundTemplate36);
			SoundTemplate soundTemplate37 = new SoundTemplate()
			{
				key = "P001:wipe_bubble",
				Name = "wipe_bubble",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate37.key, soundTemplate37);
			SoundTemplate soundTemplate38 = new SoundTemplate()
			{
				key = "P001:vo-great-now-rinse-it",
				Name = "vo-great-now-rinse-it",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate38.key, soundTemplate38);
			// Name "pipe_water" also appears under P003_kiki, P003_fifi and P004. The four rows
			// have distinct keys and are separate instances, so editing one does not change the
			// others.
			SoundTemplate soundTemplate39 = new SoundTemplate()
			{
				key = "P001:pipe_water",
				Name = "pipe_water",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate39.key, soundTemplate39);
			SoundTemplate soundTemplate40 = new SoundTemplate()
			{
				key = "P001:vo-much-better",
				Name = "vo-much-better",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate40.key, soundTemplate40);
			SoundTemplate soundTemplate41 = new SoundTemplate()
			{
				key = "P001:wipe",
				Name = "wipe",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate41.key, soundTemplate41);
			SoundTemplate soundTemplate42 = new SoundTemplate()
			{
				key = "P001:sound_wuhu1",
				Name = "sound_wuhu1",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate42.key, soundTemplate42);
			// This key is the target of P001:vo-pour-some-clean-litter's MutexAndStopSoundID,
			// which is set two rows further on.
			SoundTemplate soundTemplate43 = new SoundTemplate()
			{
				key = "P001:vo-litter-box-looks-amazing-now-choose-the-color-you-like-and-paint-it",
				Name = "vo-litter-box-looks-amazing-now-choose-the-color-you-like-and-paint-it",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate43.key, soundTemplate43);
			SoundTemplate soundTemplate44 = new SoundTemplate()
			{
				key = "P001:polish",
				Name = "polish",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate44.key, soundTemplate44);
			// MutexAndStopSoundID names the P001 row added two entries earlier.
			SoundTemplate soundTemplate45 = new SoundTemplate()
			{
				key = "P001:vo-pour-some-clean-litter",
				Name = "vo-pour-some-clean-litter",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = "P001:vo-litter-box-looks-amazing-now-choose-the-color-you-like-and-paint-it"
			};
			SoundTemplate.msData.Add(soundTemplate45.key, soundTemplate45);
			SoundTemplate soundTemplate46 = new SoundTemplate()
			{
				key = "P001:click_cat_litter",
				Name = "click_cat_litter",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate46.key, soundTemplate46);
			// IsLoop is true. This is the last row of the P001 group.
			SoundTemplate soundTemplate47 = new SoundTemplate()
			{
				key = "P001:cat_litter",
				Name = "cat_litter",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate47.key, soundTemplate47);
			// P002 has two rows, so Lis("P002") returns both of them.
			SoundTemplate soundTemplate48 = new SoundTemplate()
			{
				key = "P002:vo-can-you-dress-up-kiki-cat",
				Name = "vo-can-you-dress-up-kiki-cat",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate48.key, soundTemplate48);
			SoundTemplate soundTemplate49 = new SoundTemplate()
			{
				key = "P002:vo-lets-dress-up-fifi-dog",
				Name = "vo-lets-dress-up-fifi-dog",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate49.key, soundTemplate49);
			// The P003 rows are split into groups with suffixed names: P003_intro, P003_choice,
			// P003_pizza, P003_kiki and P003_fifi. Lis must be called with one of those group
			// names. Lis("P003") builds "P003:" and matches none of them.
			SoundTemplate soundTemplate50 = new SoundTemplate()
			{
				key = "P003_intro:vo-kiki-and-fifi-are-hungry",
				Name = "vo-kiki-and-fifi-are-hungry",
				Volume = 1f,
				Delay = 0.5f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate50.key, soundTemplate50);
			SoundTemplate soundTemplate51 = new SoundTemplate()
			{
				key = "P003_intro:sound_cat3",
				Name = "sound_cat3",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate51.key, soundTemplate51);
			SoundTemplate soundTemplate52 = new SoundTemplate()
			{
				key = "P003_choice:vo-can-you-feed-them",
				Name = "vo-can-you-feed-them",
				Volume = 1f,
				Delay = 0.5f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate52.key, soundTemplate52);
			SoundTemplate soundTemplate53 = new SoundTemplate()
			{
				key = "P003_pizza:vo-lets-make-pizza-first-spread-some-tomato-sauce",
				Name = "vo-lets-make-pizza-first-spread-some-tomato-sauce",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate53.key, soundTemplate53);
			// The Name "pour_paste" is shared with P003_kiki:pour_paste. Both rows loop.
			SoundTemplate soundTemplate54 = new SoundTemplate()
			{
				key = "P003_pizza:pour_paste",
				Name = "pour_paste",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate54.key, soundTemplate54);
			SoundTemplate soundTemplate55 = new SoundTemplate()
			{
				key = "P003_pizza:vo-now-grate-some-cheese",
				Name = "vo-now-grate-some-cheese",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate55.key, soundTemplate55);
			SoundTemplate soundTemplate56 = new SoundTemplate()
			{
				key = "P003_pizza:shave_cheese",
				Name = "shave_cheese",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate56.key, soundTemplate56);
			SoundTemplate soundTemplate57 = new SoundTemplate()
			{
				key = "P003_pizza:vo-put-the-tin-in-the-oven",
				Name = "vo-put-the-tin-in-the-oven",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate57.key, soundTemplate57);
			SoundTemplate soundTemplate58 = new SoundTemplate()
			{
				key = "P003_pizza:put_oven",
				Name = "put_oven",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate58.key, soundTemplate58);
			SoundTemplate soundTemplate59 = new SoundTemplate()
			{
				key = "P003_pizza:vo-wait-for-few-minutes",
				Name = "vo-wait-for-few-minutes",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate59.key, soundTemplate59);
			// IsLoop is true and there are no links. Only Tem("P003_pizza","zizi") or Lis with
			// that prefix reaches this row.
			SoundTemplate soundTemplate60 = new SoundTemplate()
			{
				key = "P003_pizza:zizi",
				Name = "zizi",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate60.key, soundTemplate60);
			SoundTemplate soundTemplate61 = new SoundTemplate()
			{
				key = "P003_pizza:vo-good-job-now-choose-some-toppings",
				Name = "vo-good-job-now-choose-some-toppings",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate61.key, soundTemplate61);
			// Start of the ten "vo-food-" topping rows. Each one's key ends in the same string as
			// its Name, so Tem("P003_pizza", name) finds them by their names.
			SoundTemplate soundTemplate62 = new SoundTemplate()
			{
				key = "P003_pizza:vo-food-tomato",
				Name = "vo-food-tomato",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate62.key, soundTemplate62);
			SoundTemplate soundTemplate63 = new SoundTemplate()
			{
				key = "P003_pizza:vo-food-paprika",
				Name = "vo-food-paprika",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate63.key, soundTemplate63);
			SoundTemplate soundTemplate64 = new SoundTemplate()
			{
				key = "P003_pizza:vo-food-basil",
				Name = "vo-food-basil",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate64.key, soundTemplate64);
			SoundTemplate soundTemplate65 = new SoundTemplate()
			{
				key = "P003_pizza:vo-food-onions",
				Name = "vo-food-onions",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate65.key, soundTemplate65);
			SoundTemplate soundTemplate66 = new SoundTemplate()
			{
				key = "P003_pizza:vo-food-mushrooms",
				Name = "vo-food-mushrooms",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate66.key, soundTemplate66);
			SoundTemplate soundTemplate67 = new SoundTemplate()
			{
				key = "P003_pizza:vo-food-eggs",
				Name = "vo-food-eggs",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate67.key, soundTemplate67);
			SoundTemplate soundTemplate68 = new SoundTemplate()
			{
				key = "P003_pizza:vo-food-pineapple",
				Name = "vo-food-pineapple",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate68.key, soundTemplate68);
			SoundTemplate soundTemplate69 = new SoundTemplate()
			{
				key = "P003_pizza:vo-food-sausages",
				Name = "vo-food-sausages",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate69.key, soundTemplate69);
			SoundTemplate soundTemplate70 = new SoundTemplate()
			{
				key = "P003_pizza:vo-food-ham",
				Name = "vo-food-ham",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate70.key, soundTemplate70);
			SoundTemplate soundTemplate71 = new SoundTemplate()
			{
				key = "P003_pizza:vo-food-arugula",
				Name = "vo-food-arugula",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate71.key, soundTemplate71);
			SoundTemplate soundTemplate72 = new SoundTemplate()
			{
				key = "P003_pizza:vo-food-anchovies",
				Name = "vo-food-anchovies",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate72.key, soundTemplate72);
			SoundTemplate soundTemplate73 = new SoundTemplate()
			{
				key = "P003_pizza:vo-food-olives",
				Name = "vo-food-olives",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate73.key, soundTemplate73);
			SoundTemplate soundTemplate74 = new SoundTemplate()
			{
				key = "P003_pizza:vo-food-shrimp",
				Name = "vo-food-shrimp",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate74.key, soundTemplate74);
			SoundTemplate soundTemplate75 = new SoundTemplate()
			{
				key = "P003_pizza:vo-looks-delicious-they-cant-wait-to-taste-it-dog",
				Name = "vo-looks-delicious-they-cant-wait-to-taste-it-dog",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate75.key, soundTemplate75);
			// Name joins three names. The same three-part Name is repeated under
			// P003_kiki:sound_eat and P003_fifi:sound_eat as separate rows.
			SoundTemplate soundTemplate76 = new SoundTemplate()
			{
				key = "P003_pizza:sound_eat",
				Name = "sound_eat:sound_eat2:sound_eat3",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate76.key, soundTemplate76);
			// Start of the P003_kiki group. Its item names mirror the P003_fifi group, but the
			// group segments differ, so the rows never clash in the dictionary.
			SoundTemplate soundTemplate77 = new SoundTemplate()
			{
				key = "P003_kiki:vo-lets-feed-kiki-first-open-the-can",
				Name = "vo-lets-feed-kiki-first-open-the-can",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate77.key, soundTemplate77);
			SoundTemplate soundTemplate78 = new SoundTemplate()
			{
				key = "P003_kiki:click_opener",
				Name = "click_opener",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate78.key, soundTemplate78);
			SoundTemplate soundTemplate79 = new SoundTemplate()
			{
				key = "P003_kiki:opener",
				Name = "opener",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate79.key, soundTemplate79);
			SoundTemplate soundTemplate80 = new SoundTemplate()
			{
				key = "P003_kiki:vo-pour-some-food-please",
				Name = "vo-pour-some-food-please",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate80.key, soundTemplate80);
			SoundTemplate soundTemplate81 = new SoundTemplate()
			{
				key = "P003_kiki:pour_paste",
				Name = "pour_paste",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate81.key, soundTemplate81);
			SoundTemplate soundTemplate82 = new SoundTemplate()
			{
				key = "P003_kiki:vo-can-you-feed-her",
				Name = "vo-can-you-feed-her",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate82.key, soundTemplate82);
			SoundTemplate soundTemplate83 = new SoundTemplate()
			{
				key = "P003_kiki:sound_cat2",
				Name = "sound_cat2",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate83.key, soundTemplate83);
			SoundTemplate soundTemplate84 = new SoundTemplate()
			{
				key = "P003_kiki:bowl",
				Name = "bowl",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate84.key, soundTemplate84);
			SoundTemplate soundTemplate85 = new SoundTemplate()
			{
				key = "P003_kiki:sound_eat",
				Name = "sound_eat:sound_eat2:sound_eat3",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate85.key, soundTemplate85);
			SoundTemplate soundTemplate86 = new SoundTemplate()
			{
				key = "P003_kiki:vo-great-now-lets-wash-dishes",
				Name = "vo-great-now-lets-wash-dishes",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate86.key, soundTemplate86);
			SoundTemplate soundTemplate87 = new SoundTemplate()
			{
				key = "P003_kiki:wipe_bubble",
				Name = "wipe_bubble",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate87.key, soundTemplate87);
			SoundTemplate soundTemplate88 = new SoundTemplate()
			{
				key = "P003_kiki:vo-rinse-it",
				Name = "vo-rinse-it",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate88.key, soundTemplate88);
			SoundTemplate soundTemplate89 = new SoundTemplate()
			{
				key = "P003_kiki:pipe_water",
				Name = "pipe_water",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate89.key, soundTemplate89);
			// Start of the P003_fifi group. Many of its item names match P003_kiki rows, such as
			// click_opener, bowl, sound_eat and wipe_bubble.
			SoundTemplate soundTemplate90 = new SoundTemplate()
			{
				key = "P003_fifi:vo-lets-feed-fifi-first-open-bag",
				Name = "vo-lets-feed-fifi-first-open-bag",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate90.key, soundTemplate90);
			SoundTemplate soundTemplate91 = new SoundTemplate()
			{
				key = "P003_fifi:click_opener",
				Name = "click_opener",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate91.key, soundTemplate91);
			// Unlike the P003_kiki group, P003_fifi has a looping "scissor_cut" row here, and uses
			// "pour_paste2" rather than "pour_paste".
			SoundTemplate soundTemplate92 = new SoundTemplate()
			{
				key = "P003_fifi:scissor_cut",
				Name = "scissor_cut",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate92.key, soundTemplate92);
			SoundTemplate soundTemplate93 = new SoundTemplate()
			{
				key = "P003_fifi:vo-pour-some-food-please",
				Name = "vo-pour-some-food-please",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate93.key, soundTemplate93);
			// Name "pour_paste2" differs from the "pour_paste" used by the P003_pizza and
			// P003_kiki rows.
			SoundTemplate soundTemplate94 = new SoundTemplate()
			{
				key = "P003_fifi:pour_paste2",
				Name = "pour_paste2",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate94.key, soundTemplate94);
			SoundTemplate soundTemplate95 = new SoundTemplate()
			{
				key = "P003_fifi:vo-can-you-feed-her",
				Name = "vo-can-you-feed-her",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate95.key, soundTemplate95);
			SoundTemplate soundTemplate96 = new SoundTemplate()
			{
				key = "P003_fifi:sound_dog3",
				Name = "sound_dog3",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate96.key, soundTemplate96);
			SoundTemplate soundTemplate97 = new SoundTemplate()
			{
				key = "P003_fifi:bowl",
				Name = "bowl",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate97.key, soundTemplate97);
			SoundTemplate soundTemplate98 = new SoundTemplate()
			{
				key = "P003_fifi:sound_eat",
				Name = "sound_eat:sound_eat2:sound_eat3",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate98.key, soundTemplate98);
			SoundTemplate soundTemplate99 = new SoundTemplate()
			{
				key = "P003_fifi:vo-great-now-lets-wash-dishes",
				Name = "vo-great-now-lets-wash-dishes",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate99.key, soundTemplate99);
			SoundTemplate soundTemplate100 = new SoundTemplate()
			{
				key = "P003_fifi:wipe_bubble",
				Name = "wipe_bubble",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate100.key, soundTemplate100);
			SoundTemplate soundTemplate101 = new SoundTemplate()
			{
				key = "P003_fifi:vo-rinse-it",
				Name = "vo-rinse-it",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate101.key, soundTemplate101);
			SoundTemplate soundTemplate102 = new SoundTemplate()
			{
				key = "P003_fifi:pipe_water",
				Name = "pipe_water",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate102.key, soundTemplate102);
			// Start of the P004 group. Lis("P004") returns only P004 rows; keys such as
			// "P020_p004:..." start differently.
			SoundTemplate soundTemplate103 = new SoundTemplate()
			{
				key = "P004:vo-laugh-look-at-those-two-they-need-to-take-bath",
				Name = "vo-laugh-look-at-those-two-they-need-to-take-bath",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate103.key, soundTemplate103);
			// The key says "click_shit", but Name is the two-part "click_bones_1:click_bones_2",
			// the same Name as P006_kiki:click_bones.
			SoundTemplate soundTemplate104 = new SoundTemplate()
			{
				key = "P004:click_shit",
				Name = "click_bones_1:click_bones_2",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate104.key, soundTemplate104);
			// Delay 0.85 is unique to this row in the table.
			SoundTemplate soundTemplate105 = new SoundTemplate()
			{
				key = "P004:hat_putdown",
				Name = "hat_putdown",
				Volume = 1f,
				Delay = 0.85f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate105.key, soundTemplate105);
			SoundTemplate soundTemplate106 = new SoundTemplate()
			{
				key = "P004:play_water",
				Name = "play_water",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate106.key, soundTemplate106);
			SoundTemplate soundTemplate107 = new SoundTemplate()
			{
				key = "P004:sound_cat",
				Name = "sound_cat",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate107.key, soundTemplate107);
			SoundTemplate soundTemplate108 = new SoundTemplate()
			{
				key = "P004:vo-use-sponge-please",
				Name = "vo-use-sponge-please",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate108.key, soundTemplate108);
			SoundTemplate soundTemplate109 = new SoundTemplate()
			{
				key = "P004:wipe_bubble",
				Name = "wipe_bubble",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate109.key, soundTemplate109);
			// The key ends in "sound_dog", but Name is "sound_dog2". P004:sound_dog2 below has
			// that same Name, so two keys in this group carry identical settings.
			SoundTemplate soundTemplate110 = new SoundTemplate()
			{
				key = "P004:sound_dog",
				Name = "sound_dog2",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate110.key, soundTemplate110);
			SoundTemplate soundTemplate111 = new SoundTemplate()
			{
				key = "P004:vo-so-many-bubbles-pop-it",
				Name = "vo-so-many-bubbles-pop-it",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate111.key, soundTemplate111);
			// Name lists four names. MutexAndStopSoundID is the row's own key, not another row.
			SoundTemplate soundTemplate112 = new SoundTemplate()
			{
				key = "P004:click_bubble",
				Name = "button_1:button_2:button_3:button_4",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = "P004:click_bubble"
			};
			SoundTemplate.msData.Add(soundTemplate112.key, soundTemplate112);
			SoundTemplate soundTemplate113 = new SoundTemplate()
			{
				key = "P004:play_water2",
				Name = "play_water2",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate113.key, soundTemplate113);
			SoundTemplate soundTemplate114 = new SoundTemplate()
			{
				key = "P004:vo-great-now-rinse-it",
				Name = "vo-great-now-rinse-it",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate114.key, soundTemplate114);
			SoundTemplate soundTemplate115 = new SoundTemplate()
			{
				key = "P004:pipe_water",
				Name = "pipe_water",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate115.key, soundTemplate115);
			// Has the same values as P004:sound_dog apart from the key.
			SoundTemplate soundTemplate116 = new SoundTemplate()
			{
				key = "P004:sound_dog2",
				Name = "sound_dog2",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate116.key, soundTemplate116);
			SoundTemplate soundTemplate117 = new SoundTemplate()
			{
				key = "P004:fast",
				Name = "fast",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate117.key, soundTemplate117);
			SoundTemplate soundTemplate118 = new SoundTemplate()
			{
				key = "P004:vo-can-you-dry-their-coat",
				Name = "vo-can-you-dry-their-coat",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate118.key, soundTemplate118);
			SoundTemplate soundTemplate119 = new SoundTemplate()
			{
				key = "P004:wipe",
				Name = "wipe",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate119.key, soundTemplate119);
			SoundTemplate soundTemplate120 = new SoundTemplate()
			{
				key = "P004:vo-much-better-cat",
				Name = "vo-much-better-cat",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate120.key, soundTemplate120);
			SoundTemplate soundTemplate121 = new SoundTemplate()
			{
				key = "P004:brush",
				Name = "brush",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate121.key, soundTemplate121);
			SoundTemplate soundTemplate122 = new SoundTemplate()
			{
				key = "P005:vo-lets-change-kikis-and-fifis-hairstyles",
				Name = "vo-lets-change-kikis-and-fifis-hairstyles",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate122.key, soundTemplate122);
			// MutexSoundID lists P005:sound_cat2 and P005:sound_dog2. P005:sound_dog2 carries the
			// identical string, so each of the pair names both rows.
			SoundTemplate soundTemplate123 = new SoundTemplate()
			{
				key = "P005:sound_cat2",
				Name = "sound_cat2",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = "P005:sound_cat2,P005:sound_dog2",
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate123.key, soundTemplate123);
			// Same two-key MutexSoundID as P005:sound_cat2, in the same order.
			SoundTemplate soundTemplate124 = new SoundTemplate()
			{
				key = "P005:sound_dog2",
				Name = "sound_dog2",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = "P005:sound_cat2,P005:sound_dog2",
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate124.key, soundTemplate124);
			SoundTemplate soundTemplate125 = new SoundTemplate()
			{
				key = "P005:vo-which-tool-will-you-use-cat",
				Name = "vo-which-tool-will-you-use-cat",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate125.key, soundTemplate125);
			SoundTemplate soundTemplate126 = new SoundTemplate()
			{
				key = "P005:vo-which-tool-will-you-use",
				Name = "vo-which-tool-will-you-use",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate126.key, soundTemplate126);
			SoundTemplate soundTemplate127 = new SoundTemplate()
			{
				key = "P005:vo-choose-hair-accessory-for-kiki-cat",
				Name = "vo-choose-hair-accessory-for-kiki-cat",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate127.key, soundTemplate127);
			SoundTemplate soundTemplate128 = new SoundTemplate()
			{
				key = "P005:vo-choose-hair-accessory-for-fifi",
				Name = "vo-choose-hair-accessory-for-fifi",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate128.key, soundTemplate128);
			// IsLoop is true. P005 has four looping rows: machine_smoke, brush, wind_dryer and
			// scissor_cut.
			SoundTemplate soundTemplate129 = new SoundTemplate()
			{
				key = "P005:machine_smoke",
				Name = "machine_smoke",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate129.key, soundTemplate129);
			SoundTemplate soundTemplate130 = new SoundTemplate()
			{
				key = "P005:brush",
				Name = "brush",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate130.key, soundTemplate130);
			SoundTemplate soundTemplate131 = new SoundTemplate()
			{
				key = "P005:wind_dryer",
				Name = "wind_dryer",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate131.key, soundTemplate131);
			SoundTemplate soundTemplate132 = new SoundTemplate()
			{
				key = "P005:scissor_cut",
				Name = "scissor_cut",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate132.key, soundTemplate132);
			// The group segment starts with a lowercase "p". Because the dictionary compares keys
			// case-sensitively, Tem and Lis must be given "p006_choice"; "P006_choice" matches
			// none of these four rows.
			SoundTemplate soundTemplate133 = new SoundTemplate()
			{
				key = "p006_choice:vo-oh-no-kiki-and-fifi-need-your-help",
				Name = "vo-oh-no-kiki-and-fifi-need-your-help",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate133.key, soundTemplate133);
			SoundTemplate soundTemplate134 = new SoundTemplate()
			{
				key = "p006_choice:click_toothbrush",
				Name = "click_toothbrush",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate134.key, soundTemplate134);
			SoundTemplate soundTemplate135 = new SoundTemplate()
			{
				key = "p006_choice:click_toothpaste",
				Name = "click_toothpaste",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate135.key, soundTemplate135);
			SoundTemplate soundTemplate136 = new SoundTemplate()
			{
				key = "p006_choice:click_mouthwash",
				Name = "click_mouthwash",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate136.key, soundTemplate136);
			SoundTemplate soundTemplate137 = new SoundTemplate()
			{
				key = "p006_choice:click_floss",
				Name = "click_floss",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate137.key, soundTemplate137);
			// Delay 0.35 here, whereas P006_fifi:sound_dage and P070:sound_dage use 0, even though
			// all three share Name "sound_dage".
			SoundTemplate soundTemplate138 = new SoundTemplate()
			{
				key = "P006_kiki:sound_dage",
				Name = "sound_dage",
				Volume = 1f,
				Delay = 0.35f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate138.key, soundTemplate138);
			SoundTemplate soundTemplate139 = new SoundTemplate()
			{
				key = "P006_kiki:vo-ooops",
				Name = "vo-ooops",
				Volume = 1f,
				Delay = 0.5f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate139.key, soundTemplate139);
			SoundTemplate soundTemplate140 = new SoundTemplate()
			{
				key = "P006_kiki:vo-eu-kiki-has-really-bad-breath-can-you-help",
				Name = "vo-eu-kiki-has-really-bad-breath-can-you-help",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate140.key, soundTemplate140);
			SoundTemplate soundTemplate141 = new SoundTemplate()
			{
				key = "P006_kiki:vo-first-remove-those-fish-bones",
				Name = "vo-first-remove-those-fish-bones",
				Volume = 1f,
				Delay = 0.5f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate141.key, soundTemplate141);
			// Two-part Name, the same one used by P004:click_shit.
			SoundTemplate soundTemplate142 = new SoundTemplate()
			{
				key = "P006_kiki:click_bones",
				Name = "click_bones_1:click_bones_2",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate142.key, soundTemplate142);
			SoundTemplate soundTemplate143 = new SoundTemplate()
			{
				key = "P006_kiki:vo-apply-some-toothpaste",
				Name = "vo-apply-some-toothpaste",
				Volume = 1f,
				Delay = 0.5f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate143.key, soundTemplate143);
			SoundTemplate soundTemplate144 = new SoundTemplate()
			{
				key = "P006_kiki:polish_2",
				Name = "polish_2",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate144.key, soundTemplate144);
			// The key contains a space ("brush-the teeth"), while Name uses a hyphen. An exact
			// lookup has to pass the key with the space. The matching P006_fifi key uses hyphens
			// throughout.
			SoundTemplate soundTemplate145 = new SoundTemplate()
			{
				key = "P006_kiki:vo-now-brush-the teeth-please",
				Name = "vo-now-brush-the-teeth-please",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate145.key, soundTemplate145);
			SoundTemplate soundTemplate146 = new SoundTemplate()
			{
				key = "P006_kiki:brush_teeth",
				Name = "brush_teeth",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate146.key, soundTemplate146);
			SoundTemplate soundTemplate147 = new SoundTemplate()
			{
				key = "P006_kiki:vo-awesome-pour-in-some-mouthwash",
				Name = "vo-awesome-pour-in-some-mouthwash",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate147.key, soundTemplate147);
			SoundTemplate soundTemplate148 = new SoundTemplate()
			{
				key = "P006_kiki:water_pour",
				Name = "water_pour",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate148.key, soundTemplate148);
			SoundTemplate soundTemplate149 = new SoundTemplate()
			{
				key = "P006_kiki:vo-take-glass-kiki",
				Name = "vo-take-glass-kiki",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate149.key, soundTemplate149);
			SoundTemplate soundTemplate150 = new SoundTemplate()
			{
				key = "P006_kiki:ding",
				Name = "ding",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate150.key, soundTemplate150);
			// IsLoop is true. The next row, gargle, names this key in its MutexAndStopSoundID.
			SoundTemplate soundTemplate151 = new SoundTemplate()
			{
				key = "P006_kiki:drink_water",
				Name = "drink_water",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate151.key, soundTemplate151);
			// MutexAndStopSoundID points back at P006_kiki:drink_water. Mouse_water then points at
			// this row, forming a chain of three rows.
			SoundTemplate soundTemplate152 = new SoundTemplate()
			{
				key = "P006_kiki:gargle",
				Name = "gargle",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = "P006_kiki:drink_water"
			};
			SoundTemplate.msData.Add(soundTemplate152.key, soundTemplate152);
			// Last link in the chain: mouse_water names gargle, and gargle names drink_water.
			SoundTemplate soundTemplate153 = new SoundTemplate()
			{
				key = "P006_kiki:mouse_water",
				Name = "mouse_water",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = "P006_kiki:gargle"
			};
			SoundTemplate.msData.Add(soundTemplate153.key, soundTemplate153);
			SoundTemplate soundTemplate154 = new SoundTemplate()
			{
				key = "P006_kiki:vo-laugh-oops-wipe-it-please",
				Name = "vo-laugh-oops-wipe-it-please",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate154.key, soundTemplate154);
			SoundTemplate soundTemplate155 = new SoundTemplate()
			{
				key = "P006_kiki:wipe_2",
				Name = "wipe_2",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate155.key, soundTemplate155);
			// Shares its Name with P006_kiki:sound_dage but has a Delay of 0 rather than 0.35.
			SoundTemplate soundTemplate156 = new SoundTemplate()
			{
				key = "P006_fifi:sound_dage",
				Name = "sound_dage",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate156.key, soundTemplate156);
			SoundTemplate soundTemplate157 = new SoundTemplate()
			{
				key = "P006_fifi:vo-laugh",
				Name = "vo-laugh",
				Volume = 1f,
				Delay = 0.2f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate157.key, soundTemplate157);
			SoundTemplate soundTemplate158 = new SoundTemplate()
			{
				key = "P006_fifi:vo-fifi-has-bad-breath-can-you-help-her",
				Name = "vo-fifi-has-bad-breath-can-you-help-her",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate158.key, soundTemplate158);
			SoundTemplate soundTemplate159 = new SoundTemplate()
			{
				key = "P006_fifi:vo-first-lets-use-some-dental-floss",
				Name = "vo-first-lets-use-some-dental-floss",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate159.key, soundTemplate159);
			SoundTemplate soundTemplate160 = new SoundTemplate()
			{
				key = "P006_fifi:use_floss",
				Name = "use_floss",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate160.key, soundTemplate160);
			SoundTemplate soundTemplate161 = new SoundTemplate()
			{
				key = "P006_fifi:vo-apply-some-toothpaste",
				Name = "vo-apply-some-toothpaste",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate161.key, soundTemplate161);
			SoundTemplate soundTemplate162 = new SoundTemplate()
			{
				key = "P006_fifi:polish_2",
				Name = "polish_2",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate162.key, soundTemplate162);
			SoundTemplate soundTemplate163 = new SoundTemplate()
			{
				key = "P006_fifi:vo-now-brush-the-teeth-please",
				Name = "vo-now-brush-the-teeth-please",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate163.key, soundTemplate163);
			SoundTemplate soundTemplate164 = new SoundTemplate()
			{
				key = "P006_fifi:brush_teeth",
				Name = "brush_teeth",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate164.key, soundTemplate164);
			SoundTemplate soundTemplate165 = new SoundTemplate()
			{
				key = "P006_fifi:sound_emmmm",
				Name = "sound_emmmm",
				Volume = 1f,
				Delay = 0.2f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate165.key, soundTemplate165);
			// Delay 1.5, the largest in the table.
			SoundTemplate soundTemplate166 = new SoundTemplate()
			{
				key = "P006_fifi:vo-ew-clean-her-tongue-too",
				Name = "vo-ew-clean-her-tongue-too",
				Volume = 1f,
				Delay = 1.5f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate166.key, soundTemplate166);
			SoundTemplate soundTemplate167 = new SoundTemplate()
			{
				key = "P006_fifi:brush_tongue",
				Name = "brush_tongue",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate167.key, soundTemplate167);
			// Only one key begins with "P007:", so Lis("P007") returns a single row.
			SoundTemplate soundTemplate168 = new SoundTemplate()
			{
				key = "P007:vo-kiki-and-fifi-want-new-toy-can-you-make-it",
				Name = "vo-kiki-and-fifi-want-new-toy-can-you-make-it",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate168.key, soundTemplate168);
			// MutexAndStopSoundID names P008:vo-polish-it, which is added two rows later. Since
			// only a string is stored, the order in which rows are added does not matter for this
			// link.
			SoundTemplate soundTemplate169 = new SoundTemplate()
			{
				key = "P008:vo-lets-restore-pet-house-throw-these-away",
				Name = "vo-lets-restore-pet-house-throw-these-away",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = "P008:vo-polish-it"
			};
			SoundTemplate.msData.Add(soundTemplate169.key, soundTemplate169);
			SoundTemplate soundTemplate170 = new SoundTemplate()
			{
				key = "P008:click_wood",
				Name = "click_wood",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate170.key, soundTemplate170);
			SoundTemplate soundTemplate171 = new SoundTemplate()
			{
				key = "P008:vo-polish-it",
				Name = "vo-polish-it",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate171.key, soundTemplate171);
			SoundTemplate soundTemplate172 = new SoundTemplate()
			{
				key = "P008:work_polisher",
				Name = "work_polisher",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate172.key, soundTemplate172);
			SoundTemplate soundTemplate173 = new SoundTemplate()
			{
				key = "P008:vo-get-rid-of-the-dust-balls",
				Name = "vo-get-rid-of-the-dust-balls",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate173.key, soundTemplate173);
			// Name holds two names. MutexSoundID is the row's own key.
			SoundTemplate soundTemplate174 = new SoundTemplate()
			{
				key = "P008:wuhu",
				Name = "sound_wuhu1:sound_wuhu2",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = "P008:wuhu",
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate174.key, soundTemplate174);
			SoundTemplate soundTemplate175 = new SoundTemplate()
			{
				key = "P008:vo-much-better-attach-new-boards",
				Name = "vo-much-better-attach-new-boards",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate175.key, soundTemplate175);
			SoundTemplate soundTemplate176 = new SoundTemplate()
			{
				key = "P008:wood_putdown",
				Name = "wood_putdown",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate176.key, soundTemplate176);
			SoundTemplate soundTemplate177 = new SoundTemplate()
			{
				key = "P008:vo-em-hem",
				Name = "vo-em-hem",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate177.key, soundTemplate177);
			// Lookup by "P008:click_nails" returns Name "nails_click". The key and the Name order
			// their words differently.
			SoundTemplate soundTemplate178 = new SoundTemplate()
			{
				key = "P008:click_nails",
				Name = "nails_click",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate178.key, soundTemplate178);
			// The key ends in "nails_hamer", but Name is "nails_ding". The row below, keyed
			// "P008:nails_ding", has a Name built from "nails_hamer_1..3". Callers must go by the
			// key, not by the Name.
			SoundTemplate soundTemplate179 = new SoundTemplate()
			{
				key = "P008:nails_hamer",
				Name = "nails_ding",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate179.key, soundTemplate179);
			SoundTemplate soundTemplate180 = new SoundTemplate()
			{
				key = "P008:vo-now-hammer-the-nails",
				Name = "vo-now-hammer-the-nails",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate180.key, soundTemplate180);
			// Keyed "nails_ding", with a three-part Name drawn from the nails_hamer names.
			SoundTemplate soundTemplate181 = new SoundTemplate()
			{
				key = "P008:nails_ding",
				Name = "nails_hamer_1:nails_hamer_2:nails_hamer_3",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate181.key, soundTemplate181);
			SoundTemplate soundTemplate182 = new SoundTemplate()
			{
				key = "P008:vo-choose-color-and-paint",
				Name = "vo-choose-color-and-paint",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate182.key, soundTemplate182);
			SoundTemplate soundTemplate183 = new SoundTemplate()
			{
				key = "P008:sound_cat",
				Name = "sound_cat",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate183.key, soundTemplate183);
			SoundTemplate soundTemplate184 = new SoundTemplate()
			{
				key = "P008:polish",
				Name = "polish",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate184.key, soundTemplate184);
			SoundTemplate soundTemplate185 = new SoundTemplate()
			{
				key = "P008:vo-color-the-other-parts",
				Name = "vo-color-the-other-parts",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate185.key, soundTemplate185);
			SoundTemplate soundTemplate186 = new SoundTemplate()
			{
				key = "P008:polish_2",
				Name = "polish_2",
				Volume = 1f,
				Delay = 0f,
				IsLoop = true,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate186.key, soundTemplate186);
			SoundTemplate soundTemplate187 = new SoundTemplate()
			{
				key = "P008:vo-decorate-and-make-more-lovely",
				Name = "vo-decorate-and-make-more-lovely",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate187.key, soundTemplate187);
			SoundTemplate soundTemplate188 = new SoundTemplate()
			{
				key = "P008:sound_dog2",
				Name = "sound_dog2",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate188.key, soundTemplate188);
			// The only key starting with "P020:". Lis("P020") returns just this row, because the
			// other P020 rows begin "P020_p".
			SoundTemplate soundTemplate189 = new SoundTemplate()
			{
				key = "P020:broken",
				Name = "broken",
				Volume = 1f,
				Delay = 0.5f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate189.key, soundTemplate189);
			// Start of the "P020_pNNN" groups. Each group has one row, so Lis("P020_p003_pizza")
			// and similar calls return single rows.
			SoundTemplate soundTemplate190 = new SoundTemplate()
			{
				key = "P020_p001:vo-yeah-you-did-good-job-now-kiki-can-use-it-cat",
				Name = "vo-yeah-you-did-good-job-now-kiki-can-use-it-cat",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate190.key, soundTemplate190);
			SoundTemplate soundTemplate191 = new SoundTemplate()
			{
				key = "P020_p003_pizza:vo-yeah-good-job-kiki-and-fifi-are-very-happy",
				Name = "vo-yeah-good-job-kiki-and-fifi-are-very-happy",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate191.key, soundTemplate191);
			SoundTemplate soundTemplate192 = new SoundTemplate()
			{
				key = "P020_p003_kiki:vo-yeah-very-good-kiki-is-feed-and-happy",
				Name = "vo-yeah-very-good-kiki-is-feed-and-happy",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate192.key, soundTemplate192);
			SoundTemplate soundTemplate193 = new SoundTemplate()
			{
				key = "P020_p003_fifi:vo-yeah-good-job-fifi-is-feed-and-happy",
				Name = "vo-yeah-good-job-fifi-is-feed-and-happy",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate193.key, soundTemplate193);
			SoundTemplate soundTemplate194 = new SoundTemplate()
			{
				key = "P020_p004:vo-yeah-they-are-so-clean-now-good-job-dog",
				Name = "vo-yeah-they-are-so-clean-now-good-job-dog",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate194.key, soundTemplate194);
			SoundTemplate soundTemplate195 = new SoundTemplate()
			{
				key = "P020_p005_kiki:vo-yeah-you-did-good-job-kiki-looks-amzing",
				Name = "vo-yeah-you-did-good-job-kiki-looks-amzing",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate195.key, soundTemplate195);
			SoundTemplate soundTemplate196 = new SoundTemplate()
			{
				key = "P020_p005_fifi:vo-yeah-you-did-good-job-fifi-looks-amzing-dog",
				Name = "vo-yeah-you-did-good-job-fifi-looks-amzing-dog",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate196.key, soundTemplate196);
			SoundTemplate soundTemplate197 = new SoundTemplate()
			{
				key = "P020_p006_kiki:vo-yeah-good-job-her-teeth-are-clean-now",
				Name = "vo-yeah-good-job-her-teeth-are-clean-now",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate197.key, soundTemplate197);
			SoundTemplate soundTemplate198 = new SoundTemplate()
			{
				key = "P020_p006_fifi:vo-yeah-you-did-good-job-fifis-teeth-are-white-and-clean-now",
				Name = "vo-yeah-you-did-good-job-fifis-teeth-are-white-and-clean-now",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate198.key, soundTemplate198);
			SoundTemplate soundTemplate199 = new SoundTemplate()
			{
				key = "P020_p008:vo-yeah-wow-its-the-most-beautiful-house-ive-ever-seen",
				Name = "vo-yeah-wow-its-the-most-beautiful-house-ive-ever-seen",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate199.key, soundTemplate199);
			// Start of the P070 group. Several of its Names, such as
			// "vo-eu-kiki-has-really-bad-breath-can-you-help" and "sound_dage", also appear under
			// P006 keys as separate rows.
			SoundTemplate soundTemplate200 = new SoundTemplate()
			{
				key = "P070:vo-help-kiki-and-clean-her-litter-box",
				Name = "vo-help-kiki-and-clean-her-litter-box",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate200.key, soundTemplate200);
			SoundTemplate soundTemplate201 = new SoundTemplate()
			{
				key = "P070:vo-lets-feed-fifi",
				Name = "vo-lets-feed-fifi",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate201.key, soundTemplate201);
			SoundTemplate soundTemplate202 = new SoundTemplate()
			{
				key = "P070:vo-its-bath-time",
				Name = "vo-its-bath-time",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate202.key, soundTemplate202);
			SoundTemplate soundTemplate203 = new SoundTemplate()
			{
				key = "P070:sound_dog2",
				Name = "sound_dog2",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate203.key, soundTemplate203);
			SoundTemplate soundTemplate204 = new SoundTemplate()
			{
				key = "P070:click_water_tap",
				Name = "click_water_tap",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate204.key, soundTemplate204);
			SoundTemplate soundTemplate205 = new SoundTemplate()
			{
				key = "P070:click_duck",
				Name = "click_duck",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate205.key, soundTemplate205);
			SoundTemplate soundTemplate206 = new SoundTemplate()
			{
				key = "P070:vo-lets-style-kikis-hair",
				Name = "vo-lets-style-kikis-hair",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate206.key, soundTemplate206);
			SoundTemplate soundTemplate207 = new SoundTemplate()
			{
				key = "P070:vo-eu-kiki-has-really-bad-breath-can-you-help",
				Name = "vo-eu-kiki-has-really-bad-breath-can-you-help",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate207.key, soundTemplate207);
			SoundTemplate soundTemplate208 = new SoundTemplate()
			{
				key = "P070:sound_dage",
				Name = "sound_dage",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate208.key, soundTemplate208);
			SoundTemplate soundTemplate209 = new SoundTemplate()
			{
				key = "P070:vo-fifi-has-bad-breath-can-you-help-her",
				Name = "vo-fifi-has-bad-breath-can-you-help-her",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate209.key, soundTemplate209);
			// Common rows added after every P070 row. Tem("Common","popup") and Lis("Common") find
			// them just the same.
			SoundTemplate soundTemplate210 = new SoundTemplate()
			{
				key = "Common:popup",
				Name = "popup",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate210.key, soundTemplate210);
			SoundTemplate soundTemplate211 = new SoundTemplate()
			{
				key = "Common:close",
				Name = "close",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			SoundTemplate.msData.Add(soundTemplate211.key, soundTemplate211);
			SoundTemplate soundTemplate212 = new SoundTemplate()
			{
				key = "Common:clock",
				Name = "clock",
				Volume = 1f,
				Delay = 0f,
				IsLoop = false,
				MutexSoundID = string.Empty,
				MutexAndStopSoundID = string.Empty
			};
			// Last Add of the fill. After this, msIsInit stays true and no row is ever added again
			// by this class.
			SoundTemplate.msData.Add(soundTemplate212.key, soundTemplate212);
		}
		// Returns the live cache itself, on the first call and on every later one.
		return SoundTemplate.msData;
	}

	/// <summary>
	/// Finds exactly one row by joining the arguments with colons, with no trailing colon, and
	/// returns null when no key matches. Tem("P001","wipe") and Tem("P001:wipe") both build
	/// "P001:wipe". Tem("BGM", 1) builds "BGM:1" and returns null, because the stored key is
	/// "BGM:001".
	/// </summary>
	public static SoundTemplate Tem(params object[] keys)
	{
		// Fills msData if no earlier call has done so. Otherwise the first Tem in a run would
		// always miss.
		SoundTemplate.Dic();
		// Reads keys[0] without checking the length, so calling Tem with no arguments throws
		// IndexOutOfRangeException. A null first argument throws NullReferenceException.
		StringBuilder stringBuilder = new StringBuilder(keys[0].ToString());
		// With a single argument the loop is skipped, so a full key passed as one string is looked
		// up unchanged.
		if (keys.Length > 1)
		{
			for (int i = 1; i < keys.Length; i++)
			{
				// Puts a colon between segments only, unlike Lis, which ends every segment with
				// one. Passing "P001" then "wipe" gives "P001:wipe".
				stringBuilder.Append(":").Append(keys[i].ToString());
			}
		}
		SoundTemplate soundTemplate = null;
		// Exact, case-sensitive match. "p006_choice:click_floss" is found,
		// "P006_choice:click_floss" is not.
		if (SoundTemplate.msData.TryGetValue(stringBuilder.ToString(), out soundTemplate))
		{
			return soundTemplate;
		}
		// A miss returns null rather than throwing, so callers must check the result before
		// reading fields such as Name or Volume.
		return null;
	}
}
