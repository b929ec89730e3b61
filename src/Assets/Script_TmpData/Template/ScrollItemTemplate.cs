/*
 * Builds, on first use, one shared in-memory table of 61 ScrollItemTemplate records keyed by
 * colon-separated strings, and answers prefix queries over it. Dic fills the static dictionary
 * msData when the static flag msIsInit is still false, then hands back that same dictionary on
 * this and every later call. Lis calls Dic itself, so a caller may query without calling Dic
 * first. Lis joins its arguments into a prefix that ends in a colon and collects each record whose
 * key, with a colon appended, starts with that prefix. Records are shared instances, so a field
 * changed on a returned record is seen by every later lookup.
 */
using System;
using System.Collections.Generic;

public partial class ScrollItemTemplate
{
    /// <summary>
    /// Dictionary key under which Dic stores the record. Every entry sets it to a colon-separated
    /// path such as "P002:kiki:dress:02", and Lis matches whole segments of it from the left. Keys
    /// must be unique, because Dictionary.Add throws ArgumentException on a repeated key.
    /// </summary>
    public string key;

    /// <summary>
    /// Group label shared by the entries of one set, such as "p002_kiki_dress" for the three kiki
    /// dress entries. Lis never looks at it; only key decides what a query returns.
    /// </summary>
    public string Type;

    /// <summary>
    /// True only for the three P003_pizza entries and the six P005 jewellery entries in this table.
    /// Those nine are also the only entries whose IconDrag is non-empty.
    /// </summary>
    public bool CanDrag;

    /// <summary>
    /// False in every entry that Dic creates.
    /// </summary>
    public bool IsPaintbrush;

    /// <summary>
    /// Shared by all entries of a group and sometimes by several groups. For example, "p002_kiki"
    /// covers all twenty kiki entries, and "p005_salon" covers both P005 jewellery sets, so one
    /// value can span different Type values.
    /// </summary>
    public string filePath;

    /// <summary>
    /// Per-entry icon name. No two entries in this table share the same Icon value.
    /// </summary>
    public string Icon;

    /// <summary>
    /// Equal to Icon in every entry with CanDrag true, and empty in every entry with CanDrag false.
    /// A new draggable entry should keep the two fields in step the same way.
    /// </summary>
    public string IconDrag;

    /// <summary>
    /// False in every entry here.
    /// </summary>
    public bool CanMultipleChoice;

    /// <summary>
    /// Holds one of three strings in this table: "None", "Gold" or "IAP". Each of the seven "Gold"
    /// entries has a positive GoldCosted and IsLocked false. Both "IAP" entries have IsLocked true
    /// and GoldCosted 0.
    /// </summary>
    public string LockType;

    /// <summary>
    /// True only for the two "IAP" entries, kiki belt 02 and fifi headwear 02.
    /// </summary>
    public bool IsLocked;

    /// <summary>
    /// False in every entry here.
    /// </summary>
    public bool CanGetFree;

    /// <summary>
    /// Non-zero only where LockType is "Gold". The basil pizza entry costs 50, and the other six
    /// Gold entries cost 100.
    /// </summary>
    public int GoldCosted;

    /// <summary>
    /// Kept as text rather than a number. It is empty in every entry, as are IconPosition,
    /// FrameAlpha, TipsIconScale and TipsIconPosition.
    /// </summary>
    public string IconScale;

    public string IconPosition;

    public string FrameAlpha;

    public string TipsIconScale;

    public string TipsIconPosition;

    /// <summary>
    /// Empty in every entry Dic creates.
    /// </summary>
    public string PointName;

    /// <summary>
    /// Returns a new list of the records whose keys begin with the given segments, in the given
    /// order. For example, Lis("P002", "kiki", "main") gives the six kiki main entries. Each
    /// argument becomes text through ToString, so a null argument throws NullReferenceException. A
    /// number is turned into its plain digits, so Lis("Toy", 1) builds "Toy:1:" and misses the
    /// "Toy:01:..." keys.
    /// </summary>
    public static List<ScrollItemTemplate> Lis(params object[] keys)
    {
        // Fills msData if this is the first use, so Lis works even when nothing has called Dic
        // yet. The return value is dropped because the loop below reads msData directly.
        ScrollItemTemplate.Dic();
        // The prefix starts empty. With no arguments it stays empty, every key matches, and Lis()
        // returns all 61 records.
        string rkey = string.Empty;
        foreach (object obj in keys)
        {
            // Each segment is followed by a colon, so ("P002", "kiki") builds "P002:kiki:". The
            // trailing colon stops a partial segment from matching: ("Toy", "0") builds "Toy:0:",
            // and "Toy:01:00:" does not start with that.
            rkey = rkey + obj.ToString() + ":";
        }
        // A fresh list is built on each call. When nothing matches, the caller gets an empty list,
        // not null.
        List<ScrollItemTemplate> list = new List<ScrollItemTemplate>();
        // Scans every record, so each call takes time in proportion to the table size. The result
        // order follows the dictionary's enumeration order, which Dictionary does not specify.
        foreach (KeyValuePair<string, ScrollItemTemplate> keyValuePair in ScrollItemTemplate.msData)
        {
            // Appending a colon to the key lets a full key match itself: Lis("P002", "kiki",
            // "main", "01") builds "P002:kiki:main:01:", which equals that key plus a colon. The
            // match is case-sensitive, so "tshirt" misses the "Tshirt" segment. Segments split
            // only at colons, so the pizza keys need "P003_pizza" and not "P003".
            if ((keyValuePair.Key.ToString() + ":").StartsWith(rkey))
            {
                // Adds the shared instance from msData, not a copy. Changing a field on it changes
                // what later calls to Lis and Dic see.
                list.Add(keyValuePair.Value);
            }
        }
        return list;
    }

    /// <summary>
    /// Returns the shared table and fills it only while msIsInit is false. Callers get msData
    /// itself, so adding or removing entries through the returned dictionary changes what Lis finds
    /// afterwards.
    /// </summary>
    public static Dictionary<string, ScrollItemTemplate> Dic()
    {
        // Once the flag is set, later calls skip straight to the return, so the 61 Add calls run
        // at most once.
        if (!ScrollItemTemplate.msIsInit)
        {
            // The flag is set before any Add. If one Add throws, for example on a repeated key,
            // later calls return the partly filled table and do not try again.
            ScrollItemTemplate.msIsInit = true;
            // First of six kiki main entries, keyed "P002:kiki:main:01" to "06", all with Type
            // p002_kiki_mainIcon. Their Icon values name dress, shoes, headwear, belt, tail and
            // glasses, one for each kiki item group that follows.
            ScrollItemTemplate scrollItemTemplate = new ScrollItemTemplate()
            {
                key = "P002:kiki:main:01",
                Type = "p002_kiki_mainIcon",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_kiki",
                Icon = "kiki_main_dress",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            // Uses Dictionary.Add and not the indexer, so a key repeated anywhere in this method
            // throws ArgumentException instead of quietly replacing an earlier entry.
            ScrollItemTemplate.msData.Add(scrollItemTemplate.key, scrollItemTemplate);
            // Second kiki main entry. Lis("P002", "kiki", "main") returns this entry and the other
            // five main entries, but no item entries such as "P002:kiki:shoes:00".
            ScrollItemTemplate scrollItemTemplate1 = new ScrollItemTemplate()
            {
                key = "P002:kiki:main:02",
                Type = "p002_kiki_mainIcon",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_kiki",
                Icon = "kiki_main_shoes",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate1.key, scrollItemTemplate1);
            // Main entry 03 points at headwear. Its last key segment has two digits, so a query
            // must pass "03" as a string. Lis with the int 3 builds "...:main:3:" and matches
            // nothing.
            ScrollItemTemplate scrollItemTemplate2 = new ScrollItemTemplate()
            {
                key = "P002:kiki:main:03",
                Type = "p002_kiki_mainIcon",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_kiki",
                Icon = "kiki_main_headwear",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate2.key, scrollItemTemplate2);
            // Main entry for the belt. The belt group further down is one of two kiki groups that
            // holds a third entry carrying a lock.
            ScrollItemTemplate scrollItemTemplate3 = new ScrollItemTemplate()
            {
                key = "P002:kiki:main:04",
                Type = "p002_kiki_mainIcon",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_kiki",
                Icon = "kiki_main_belt",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate3.key, scrollItemTemplate3);
            // The tail appears only among kiki's main entries. Fifi's six main entries use tshirt
            // and skirt in place of dress and tail, and share the other four parts.
            ScrollItemTemplate scrollItemTemplate4 = new ScrollItemTemplate()
            {
                key = "P002:kiki:main:05",
                Type = "p002_kiki_mainIcon",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_kiki",
                Icon = "kiki_main_tail",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate4.key, scrollItemTemplate4);
            // Last kiki main entry. Main numbering runs from 01 to 06, while each item group below
            // starts at 00.
            ScrollItemTemplate scrollItemTemplate5 = new ScrollItemTemplate()
            {
                key = "P002:kiki:main:06",
                Type = "p002_kiki_mainIcon",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_kiki",
                Icon = "kiki_main_glasses",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate5.key, scrollItemTemplate5);
            // Start of the kiki dress group, keyed "P002:kiki:dress:00" to "02". Lis("P002",
            // "kiki", "dress") returns these three records. The first two have LockType "None" and
            // GoldCosted 0.
            ScrollItemTemplate scrollItemTemplate6 = new ScrollItemTemplate()
            {
                key = "P002:kiki:dress:00",
                Type = "p002_kiki_dress",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_kiki",
                Icon = "kiki_dress_00",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate6.key, scrollItemTemplate6);
            // Second dress entry. It matches dress 00 in every field except key and Icon.
            ScrollItemTemplate scrollItemTemplate7 = new ScrollItemTemplate()
            {
                key = "P002:kiki:dress:01",
                Type = "p002_kiki_dress",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_kiki",
                Icon = "kiki_dress_01",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate7.key, scrollItemTemplate7);
            // Gold-locked dress with GoldCosted 100. Its IsLocked stays false; in this table
            // IsLocked is false for every Gold entry and true for both IAP entries.
            ScrollItemTemplate scrollItemTemplate8 = new ScrollItemTemplate()
            {
                key = "P002:kiki:dress:02",
                Type = "p002_kiki_dress",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_kiki",
                Icon = "kiki_dress_02",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "Gold",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 100,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate8.key, scrollItemTemplate8);
            // Kiki shoes group with two unlocked entries, 00 and 01, under Type p002_kiki_shoes.
            ScrollItemTemplate scrollItemTemplate9 = new ScrollItemTemplate()
            {
                key = "P002:kiki:shoes:00",
                Type = "p002_kiki_shoes",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_kiki",
                Icon = "kiki_shoes_00",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate9.key, scrollItemTemplate9);
            // Second shoes entry. It shares Type p002_kiki_shoes with shoes 00, while the main
            // entry for shoes uses p002_kiki_mainIcon, so the main entry and the items carry
            // different Type values.
            ScrollItemTemplate scrollItemTemplate10 = new ScrollItemTemplate()
            {
                key = "P002:kiki:shoes:01",
                Type = "p002_kiki_shoes",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_kiki",
                Icon = "kiki_shoes_01",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate10.key, scrollItemTemplate10);
            // Kiki headwear group with two unlocked entries. Lis("P002", "kiki", "headwear")
            // returns both.
            ScrollItemTemplate scrollItemTemplate11 = new ScrollItemTemplate()
            {
                key = "P002:kiki:headwear:00",
                Type = "p002_kiki_headwear",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_kiki",
                Icon = "kiki_headwear_00",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate11.key, scrollItemTemplate11);
            // Second headwear entry. Kiki headwear stops at 01, while fifi's headwear group
            // further down has a third, locked entry.
            ScrollItemTemplate scrollItemTemplate12 = new ScrollItemTemplate()
            {
                key = "P002:kiki:headwear:01",
                Type = "p002_kiki_headwear",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_kiki",
                Icon = "kiki_headwear_01",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate12.key, scrollItemTemplate12);
            // Kiki belt group of three entries, 00 to 02. Only the last carries a lock.
            ScrollItemTemplate scrollItemTemplate13 = new ScrollItemTemplate()
            {
                key = "P002:kiki:belt:00",
                Type = "p002_kiki_belt",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_kiki",
                Icon = "kiki_belt_00",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate13.key, scrollItemTemplate13);
            // Second belt entry. It is unlocked with GoldCosted 0, like every other kiki entry
            // except dress 02 and belt 02.
            ScrollItemTemplate scrollItemTemplate14 = new ScrollItemTemplate()
            {
                key = "P002:kiki:belt:01",
                Type = "p002_kiki_belt",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_kiki",
                Icon = "kiki_belt_01",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate14.key, scrollItemTemplate14);
            // The only kiki entry with LockType "IAP". It is one of just two entries Dic creates
            // with IsLocked true, and its GoldCosted is 0.
            ScrollItemTemplate scrollItemTemplate15 = new ScrollItemTemplate()
            {
                key = "P002:kiki:belt:02",
                Type = "p002_kiki_belt",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_kiki",
                Icon = "kiki_belt_02",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "IAP",
                IsLocked = true,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate15.key, scrollItemTemplate15);
            // Kiki tail group with two unlocked entries under Type p002_kiki_tail.
            ScrollItemTemplate scrollItemTemplate16 = new ScrollItemTemplate()
            {
                key = "P002:kiki:tail:00",
                Type = "p002_kiki_tail",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_kiki",
                Icon = "kiki_tail_00",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate16.key, scrollItemTemplate16);
            // Second tail entry. No fifi group uses the tail segment, so Lis("P002", "fifi",
            // "tail") returns an empty list.
            ScrollItemTemplate scrollItemTemplate17 = new ScrollItemTemplate()
            {
                key = "P002:kiki:tail:01",
                Type = "p002_kiki_tail",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_kiki",
                Icon = "kiki_tail_01",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate17.key, scrollItemTemplate17);
            // Kiki glasses group with two unlocked entries, 00 and 01.
            ScrollItemTemplate scrollItemTemplate18 = new ScrollItemTemplate()
            {
                key = "P002:kiki:glasses:00",
                Type = "p002_kiki_glasses",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_kiki",
                Icon = "kiki_glasses_00",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate18.key, scrollItemTemplate18);
            // Last of the twenty kiki entries. Lis("P002", "kiki") returns exactly these twenty.
            ScrollItemTemplate scrollItemTemplate19 = new ScrollItemTemplate()
            {
                key = "P002:kiki:glasses:01",
                Type = "p002_kiki_glasses",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_kiki",
                Icon = "kiki_glasses_01",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate19.key, scrollItemTemplate19);
            // Fifi entries begin here with the same key layout as kiki and filePath "p002_fifi".
            // Lis("P002") builds "P002:" and returns all forty kiki and fifi entries.
            ScrollItemTemplate scrollItemTemplate20 = new ScrollItemTemplate()
            {
                key = "P002:fifi:main:01",
                Type = "p002_fifi_mainIcon",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_fifi",
                Icon = "fifi_main_tshirt",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate20.key, scrollItemTemplate20);
            // Fifi main entry 02 points at the skirt, the group that takes the place of kiki's
            // tail.
            ScrollItemTemplate scrollItemTemplate21 = new ScrollItemTemplate()
            {
                key = "P002:fifi:main:02",
                Type = "p002_fifi_mainIcon",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_fifi",
                Icon = "fifi_main_skirt",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate21.key, scrollItemTemplate21);
            // Fifi main entry 03, for shoes. Its key has the same position as kiki main 03, which
            // points at headwear, so main numbers do not line up between the two sets.
            ScrollItemTemplate scrollItemTemplate22 = new ScrollItemTemplate()
            {
                key = "P002:fifi:main:03",
                Type = "p002_fifi_mainIcon",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_fifi",
                Icon = "fifi_main_shoes",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate22.key, scrollItemTemplate22);
            // Fifi main entry 04, for headwear, under Type p002_fifi_mainIcon.
            ScrollItemTemplate scrollItemTemplate23 = new ScrollItemTemplate()
            {
                key = "P002:fifi:main:04",
                Type = "p002_fifi_mainIcon",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_fifi",
                Icon = "fifi_main_headwear",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate23.key, scrollItemTemplate23);
            // Fifi main entry 05, for the belt. All six fifi main entries are unlocked and not
            // draggable.
            ScrollItemTemplate scrollItemTemplate24 = new ScrollItemTemplate()
            {
                key = "P002:fifi:main:05",
                Type = "p002_fifi_mainIcon",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_fifi",
                Icon = "fifi_main_belt",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate24.key, scrollItemTemplate24);
            // Last fifi main entry, for glasses. Lis("P002", "fifi", "main") returns entries 01 to
            // 06.
            ScrollItemTemplate scrollItemTemplate25 = new ScrollItemTemplate()
            {
                key = "P002:fifi:main:06",
                Type = "p002_fifi_mainIcon",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_fifi",
                Icon = "fifi_main_glasses",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate25.key, scrollItemTemplate25);
            // The key segment is "Tshirt" with a capital T, while Icon uses the lowercase
            // "fifi_tshirt_00". A Lis query must use the key's spelling, "Tshirt", because the
            // match is case-sensitive.
            ScrollItemTemplate scrollItemTemplate26 = new ScrollItemTemplate()
            {
                key = "P002:fifi:Tshirt:00",
                Type = "p002_fifi_Tshirt",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_fifi",
                Icon = "fifi_tshirt_00",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate26.key, scrollItemTemplate26);
            // Second Tshirt entry, unlocked, under Type p002_fifi_Tshirt. That Type also keeps the
            // capital T.
            ScrollItemTemplate scrollItemTemplate27 = new ScrollItemTemplate()
            {
                key = "P002:fifi:Tshirt:01",
                Type = "p002_fifi_Tshirt",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_fifi",
                Icon = "fifi_tshirt_01",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate27.key, scrollItemTemplate27);
            // Gold-locked Tshirt with GoldCosted 100 and IsLocked false. This mirrors kiki dress
            // 02, which has the same position in its set.
            ScrollItemTemplate scrollItemTemplate28 = new ScrollItemTemplate()
            {
                key = "P002:fifi:Tshirt:02",
                Type = "p002_fifi_Tshirt",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_fifi",
                Icon = "fifi_tshirt_02",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "Gold",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 100,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate28.key, scrollItemTemplate28);
            // Fifi skirt group with two unlocked entries under Type p002_fifi_skirt.
            ScrollItemTemplate scrollItemTemplate29 = new ScrollItemTemplate()
            {
                key = "P002:fifi:skirt:00",
                Type = "p002_fifi_skirt",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_fifi",
                Icon = "fifi_skirt_00",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate29.key, scrollItemTemplate29);
            // Second skirt entry. Lis("P002", "fifi", "skirt") returns 00 and 01.
            ScrollItemTemplate scrollItemTemplate30 = new ScrollItemTemplate()
            {
                key = "P002:fifi:skirt:01",
                Type = "p002_fifi_skirt",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_fifi",
                Icon = "fifi_skirt_01",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate30.key, scrollItemTemplate30);
            // Fifi shoes group with two unlocked entries. Its keys differ from kiki's shoes only
            // in the second segment.
            ScrollItemTemplate scrollItemTemplate31 = new ScrollItemTemplate()
            {
                key = "P002:fifi:shoes:00",
                Type = "p002_fifi_shoes",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_fifi",
                Icon = "fifi_shoes_00",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate31.key, scrollItemTemplate31);
            // Second fifi shoes entry. Lis("P002", "fifi", "shoes", "01") returns this record
            // alone.
            ScrollItemTemplate scrollItemTemplate32 = new ScrollItemTemplate()
            {
                key = "P002:fifi:shoes:01",
                Type = "p002_fifi_shoes",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_fifi",
                Icon = "fifi_shoes_01",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate32.key, scrollItemTemplate32);
            // Fifi headwear group of three entries, 00 to 02.
            ScrollItemTemplate scrollItemTemplate33 = new ScrollItemTemplate()
            {
                key = "P002:fifi:headwear:00",
                Type = "p002_fifi_headwear",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_fifi",
                Icon = "fifi_headwear_00",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate33.key, scrollItemTemplate33);
            // Second fifi headwear entry, unlocked with GoldCosted 0.
            ScrollItemTemplate scrollItemTemplate34 = new ScrollItemTemplate()
            {
                key = "P002:fifi:headwear:01",
                Type = "p002_fifi_headwear",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_fifi",
                Icon = "fifi_headwear_01",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate34.key, scrollItemTemplate34);
            // The only fifi entry with LockType "IAP" and IsLocked true, with GoldCosted 0. It is
            // the fifi counterpart of kiki belt 02.
            ScrollItemTemplate scrollItemTemplate35 = new ScrollItemTemplate()
            {
                key = "P002:fifi:headwear:02",
                Type = "p002_fifi_headwear",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_fifi",
                Icon = "fifi_headwear_02",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "IAP",
                IsLocked = true,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate35.key, scrollItemTemplate35);
            // Fifi belt group. It has two entries, while kiki's belt group has three.
            ScrollItemTemplate scrollItemTemplate36 = new ScrollItemTemplate()
            {
                key = "P002:fifi:belt:00",
                Type = "p002_fifi_belt",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_fifi",
                Icon = "fifi_belt_00",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate36.key, scrollItemTemplate36);
            // Second and last fifi belt entry, unlocked.
            ScrollItemTemplate scrollItemTemplate37 = new ScrollItemTemplate()
            {
                key = "P002:fifi:belt:01",
                Type = "p002_fifi_belt",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_fifi",
                Icon = "fifi_belt_01",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate37.key, scrollItemTemplate37);
            // Fifi glasses group with two unlocked entries under Type p002_fifi_glasses.
            ScrollItemTemplate scrollItemTemplate38 = new ScrollItemTemplate()
            {
                key = "P002:fifi:glasses:00",
                Type = "p002_fifi_glasses",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_fifi",
                Icon = "fifi_glasses_00",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate38.key, scrollItemTemplate38);
            // Last of the twenty fifi entries. Lis("P002", "fifi") returns exactly these twenty.
            ScrollItemTemplate scrollItemTemplate39 = new ScrollItemTemplate()
            {
                key = "P002:fifi:glasses:01",
                Type = "p002_fifi_glasses",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p002_fifi",
                Icon = "fifi_glasses_01",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate39.key, scrollItemTemplate39);
            // First of three pizza entries whose keys have only two segments, "P003_pizza" and a
            // number. Lis("P003") builds "P003:" and matches none of them, while Lis("P003_pizza")
            // matches all three. CanDrag is true and IconDrag repeats Icon.
            ScrollItemTemplate scrollItemTemplate40 = new ScrollItemTemplate()
            {
                key = "P003_pizza:01",
                Type = "p003_pizzaIcon",
                CanDrag = true,
                IsPaintbrush = false,
                filePath = "p003_pizza",
                Icon = "pizza_tomato",
                IconDrag = "pizza_tomato",
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate40.key, scrollItemTemplate40);
            // Second pizza entry, draggable and unlocked, in the shared p003_pizza filePath.
            ScrollItemTemplate scrollItemTemplate41 = new ScrollItemTemplate()
            {
                key = "P003_pizza:02",
                Type = "p003_pizzaIcon",
                CanDrag = true,
                IsPaintbrush = false,
                filePath = "p003_pizza",
                Icon = "pizza_paprika",
                IconDrag = "pizza_paprika",
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate41.key, scrollItemTemplate41);
            // The cheapest Gold entry in the table at GoldCosted 50; the other six Gold entries
            // cost 100. It is the only locked pizza entry.
            ScrollItemTemplate scrollItemTemplate42 = new ScrollItemTemplate()
            {
                key = "P003_pizza:03",
                Type = "p003_pizzaIcon",
                CanDrag = true,
                IsPaintbrush = false,
                filePath = "p003_pizza",
                Icon = "pizza_basil",
                IconDrag = "pizza_basil",
                CanMultipleChoice = false,
                LockType = "Gold",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 50,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate42.key, scrollItemTemplate42);
            // Jewellery entries use three-segment keys, "P005:kiki:01" to "03", with filePath
            // "p005_salon". They are draggable, with IconDrag equal to Icon. Lis("P005", "kiki")
            // returns these three, and Lis("P005") also adds the three fifi ones.
            ScrollItemTemplate scrollItemTemplate43 = new ScrollItemTemplate()
            {
                key = "P005:kiki:01",
                Type = "p005_jewellery_kiki",
                CanDrag = true,
                IsPaintbrush = false,
                filePath = "p005_salon",
                Icon = "kiki_jewellery_01",
                IconDrag = "kiki_jewellery_01",
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate43.key, scrollItemTemplate43);
            // Second kiki jewellery entry, unlocked. It has no group segment, unlike the P002
            // keys, so Lis("P005", "kiki", "02") picks it out directly.
            ScrollItemTemplate scrollItemTemplate44 = new ScrollItemTemplate()
            {
                key = "P005:kiki:02",
                Type = "p005_jewellery_kiki",
                CanDrag = true,
                IsPaintbrush = false,
                filePath = "p005_salon",
                Icon = "kiki_jewellery_02",
                IconDrag = "kiki_jewellery_02",
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate44.key, scrollItemTemplate44);
            // Gold-locked kiki jewellery with GoldCosted 100. It is the last entry of its set,
            // like the other locked entries.
            ScrollItemTemplate scrollItemTemplate45 = new ScrollItemTemplate()
            {
                key = "P005:kiki:03",
                Type = "p005_jewellery_kiki",
                CanDrag = true,
                IsPaintbrush = false,
                filePath = "p005_salon",
                Icon = "kiki_jewellery_03",
                IconDrag = "kiki_jewellery_03",
                CanMultipleChoice = false,
                LockType = "Gold",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 100,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate45.key, scrollItemTemplate45);
            // Fifi jewellery under Type p005_jewellery_fifi. It shares filePath "p005_salon" with
            // the kiki jewellery, so filePath alone does not tell the two sets apart.
            ScrollItemTemplate scrollItemTemplate46 = new ScrollItemTemplate()
            {
                key = "P005:fifi:01",
                Type = "p005_jewellery_fifi",
                CanDrag = true,
                IsPaintbrush = false,
                filePath = "p005_salon",
                Icon = "fifi_jewellery_01",
                IconDrag = "fifi_jewellery_01",
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate46.key, scrollItemTemplate46);
            // Second fifi jewellery entry, draggable and unlocked.
            ScrollItemTemplate scrollItemTemplate47 = new ScrollItemTemplate()
            {
                key = "P005:fifi:02",
                Type = "p005_jewellery_fifi",
                CanDrag = true,
                IsPaintbrush = false,
                filePath = "p005_salon",
                Icon = "fifi_jewellery_02",
                IconDrag = "fifi_jewellery_02",
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate47.key, scrollItemTemplate47);
            // Gold-locked fifi jewellery with GoldCosted 100, matching kiki jewellery 03.
            ScrollItemTemplate scrollItemTemplate48 = new ScrollItemTemplate()
            {
                key = "P005:fifi:03",
                Type = "p005_jewellery_fifi",
                CanDrag = true,
                IsPaintbrush = false,
                filePath = "p005_salon",
                Icon = "fifi_jewellery_03",
                IconDrag = "fifi_jewellery_03",
                CanMultipleChoice = false,
                LockType = "Gold",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 100,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate48.key, scrollItemTemplate48);
            // Toy keys start with "Toy" and carry no P007 segment, though Type and filePath use
            // p007. Lis("Toy", "Main") returns the two main entries. "Main" is capitalized here,
            // unlike "main" in the P002 keys.
            ScrollItemTemplate scrollItemTemplate49 = new ScrollItemTemplate()
            {
                key = "Toy:Main:01",
                Type = "p007_mainIcon",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p007_toy",
                Icon = "p007_main_01",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate49.key, scrollItemTemplate49);
            // Second Toy main entry. It is not draggable and is unlocked, like the other main
            // entries across the table.
            ScrollItemTemplate scrollItemTemplate50 = new ScrollItemTemplate()
            {
                key = "Toy:Main:02",
                Type = "p007_mainIcon",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p007_toy",
                Icon = "p007_main_02",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate50.key, scrollItemTemplate50);
            // Toy DIY entries are keyed by two numeric segments. Lis("Toy", "01") returns 01:00
            // and 01:01, and Lis("Toy") returns all six Toy entries.
            ScrollItemTemplate scrollItemTemplate51 = new ScrollItemTemplate()
            {
                key = "Toy:01:00",
                Type = "p007_diyIcon",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p007_toy",
                Icon = "p007_diy_01_00",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate51.key, scrollItemTemplate51);
            // Second entry under "Toy:01". Both 01 entries are unlocked.
            ScrollItemTemplate scrollItemTemplate52 = new ScrollItemTemplate()
            {
                key = "Toy:01:01",
                Type = "p007_diyIcon",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p007_toy",
                Icon = "p007_diy_01_01",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate52.key, scrollItemTemplate52);
            // First entry under "Toy:02". Lis("Toy", "02", "00") returns it alone.
            ScrollItemTemplate scrollItemTemplate53 = new ScrollItemTemplate()
            {
                key = "Toy:02:00",
                Type = "p007_diyIcon",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p007_toy",
                Icon = "p007_diy_02_00",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate53.key, scrollItemTemplate53);
            // Gold-locked Toy DIY entry with GoldCosted 100. It is the only locked Toy entry.
            ScrollItemTemplate scrollItemTemplate54 = new ScrollItemTemplate()
            {
                key = "Toy:02:01",
                Type = "p007_diyIcon",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p007_toy",
                Icon = "p007_diy_02_01",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "Gold",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 100,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate54.key, scrollItemTemplate54);
            // House entries follow the Toy layout but keep the "P008" prefix and add a "Diy"
            // segment to the DIY keys. Lis("P008", "Main") returns the two main entries.
            ScrollItemTemplate scrollItemTemplate55 = new ScrollItemTemplate()
            {
                key = "P008:Main:01",
                Type = "p008_mainIcon",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p008_house",
                Icon = "p008_main_01",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate55.key, scrollItemTemplate55);
            // Second P008 main entry, unlocked, sharing filePath "p008_house" with every P008
            // entry.
            ScrollItemTemplate scrollItemTemplate56 = new ScrollItemTemplate()
            {
                key = "P008:Main:02",
                Type = "p008_mainIcon",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p008_house",
                Icon = "p008_main_02",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate56.key, scrollItemTemplate56);
            // First house DIY entry. Lis("P008", "Diy", "01") returns 01:00 and 01:01, while
            // Lis("P008", "01") matches nothing because the "Diy" segment comes first.
            ScrollItemTemplate scrollItemTemplate57 = new ScrollItemTemplate()
            {
                key = "P008:Diy:01:00",
                Type = "p008_diyIcon",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p008_house",
                Icon = "p008_diy_01_00",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate57.key, scrollItemTemplate57);
            // Second entry under "P008:Diy:01", unlocked.
            ScrollItemTemplate scrollItemTemplate58 = new ScrollItemTemplate()
            {
                key = "P008:Diy:01:01",
                Type = "p008_diyIcon",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p008_house",
                Icon = "p008_diy_01_01",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate58.key, scrollItemTemplate58);
            // First entry under "P008:Diy:02", unlocked.
            ScrollItemTemplate scrollItemTemplate59 = new ScrollItemTemplate()
            {
                key = "P008:Diy:02:00",
                Type = "p008_diyIcon",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p008_house",
                Icon = "p008_diy_02_00",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "None",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 0,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            ScrollItemTemplate.msData.Add(scrollItemTemplate59.key, scrollItemTemplate59);
            // Gold-locked house DIY entry with GoldCosted 100, the last of the seven Gold entries.
            ScrollItemTemplate scrollItemTemplate60 = new ScrollItemTemplate()
            {
                key = "P008:Diy:02:01",
                Type = "p008_diyIcon",
                CanDrag = false,
                IsPaintbrush = false,
                filePath = "p008_house",
                Icon = "p008_diy_02_01",
                IconDrag = string.Empty,
                CanMultipleChoice = false,
                LockType = "Gold",
                IsLocked = false,
                CanGetFree = false,
                GoldCosted = 100,
                IconScale = string.Empty,
                IconPosition = string.Empty,
                FrameAlpha = string.Empty,
                TipsIconScale = string.Empty,
                TipsIconPosition = string.Empty,
                PointName = string.Empty
            };
            // The 61st and last Add. Lis() with no arguments returns this many records.
            ScrollItemTemplate.msData.Add(scrollItemTemplate60.key, scrollItemTemplate60);
        }
        // Returned on every call, whether or not this call filled it, so all callers share the one
        // dictionary.
        return ScrollItemTemplate.msData;
    }
}
