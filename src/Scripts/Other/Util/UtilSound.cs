/*
 * Gives fixed sound keys short static names so callers need not repeat the key strings when
 * playing effects through Common.
 */
using UnityEngine;

public class UtilSound
{
    public static void Button()
	{
		Common.PlaySoundEffect("Common:button");
	}

	public static void Organ()
	{
		Common.PlaySoundEffect("Common:organ");
	}

    public static void CoinDing()
    {
        Common.PlaySoundEffect("Common:coin_ding");
    }

    public static void CoinGet()
    {
        Common.PlaySoundEffect("Common:coin_get");
    }

	public static void Diamond()
	{
		Common.PlaySoundEffect("Common:diamond");
	}

    public static void DropTrash()
	{
		Common.PlaySoundEffect("Common:droptrash");
	}

	public static void Encourage1(float per = 0.3f)
	{
		float rand = GameUtils.Random0_1();
		// The sound plays when the random draw is at most per; with per = 0.3, a draw of 0.25
		// plays it and 0.4 does not.
		if (rand <= per)
        {
            Common.PlaySoundEffect("Common:encourage");
        }
	}

	public static void Coreect1()
	{
		Common.PlaySoundEffect("Effect:particle_coreect_1");
	}

	public static void Yeah()
	{
		Common.PlaySoundEffect("P040:yeah");
	}

	public static void ClickedKiki()
	{
		Common.PlaySoundEffect("P050:click_kiki");
	}
    public static void ClickedFifi()
    {
        Common.PlaySoundEffect("P050:click_fifi");
    }

    public static void Play(string key, bool mutex = false)
    {
        // Null or empty keys are ignored.
        if (string.IsNullOrEmpty(key)) return;
        // With mutex set, a key that is already playing is not started again.
        if (mutex && Common.IsPlaySoundEffect(key)) return;
        Common.PlaySoundEffect(key);
    }
}
