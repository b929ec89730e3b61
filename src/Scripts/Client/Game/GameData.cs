/*
 * Stores coins and experience in PlayerPrefs, clamping each to a maximum, and derives a level and
 * in-level progress from experience. Experience is spent through a table of per-level costs.
 */
using UnityEngine;

public class GameData : Singleton<GameData>
{
	// 经验转换
	public readonly int[] m_exp2LevelArray = new int[] {100, 250, 450, 700, 1000, 1350};

	protected string m_coinKey = "Coin_Number";
	protected int m_coinsMax = 99999999;
	public int CoinsMax
	{
		get{ return m_coinsMax; }
	}

	protected string m_experienceKey = "Experience_Number";
	protected int m_expMax = int.MaxValue;

	public static string GetTextureFilePath()
	{
		return "UI/";
	}
	
	public static string GetAtlasFilePath()
	{
		return "UI/Atlas/";
	}

	public GameData()
	{
	}
	
	#region 金币钻石模块
	public int GetCoins()
	{
		int coins = PlayerPrefs.GetInt(m_coinKey);
		// A missing key reads as 0; values above CoinsMax are reported as CoinsMax.
		return Mathf.Min(CoinsMax, coins);
	}
	
	public int AddCoins(int i)
	{
		int coins = GetCoins();
		// The result is clamped to 0..CoinsMax before saving: with 99999990 coins, adding 20
		// stores 99999999.
		if (coins + i > CoinsMax)
		{
			coins = CoinsMax;
		}
		else if (coins + i < 0)
		{
			coins = 0;
		}
		else
		{
			coins += i;
		}
		PlayerPrefs.SetInt(m_coinKey, coins);

		return coins;
	}

	public string GetCoinsString()
	{
		int coins = GetCoins();
		// N0 formats with group separators and no decimals, following the current culture.
		return string.Format("{0:N0}", coins);
	}
	
	public int SetCoins(int i)
	{
		int coins = 0;
		if (i > CoinsMax)
		{
			coins = CoinsMax;
		}
		else if (i < 0)
		{
			coins = 0;
		}
		else
		{
			coins = i;
		}
		PlayerPrefs.SetInt(m_coinKey, coins);
		return coins;
	}

	/// <summary>
   	/// 10个金币 转换成 10经验
   	/// 为了以后修改方便
   	/// </summary>
   	/// <returns></returns>
   	public int Coin2Experience(int coin, bool selfDefine = false)
   	{
   		// Below 10 coins nothing converts. Otherwise the result is a flat 10 unless selfDefine is
   		// set: 35 coins gives 10, or 35 with selfDefine.
   		if (coin < 10)
   		{
   			return 0;
   		}
   		if (!selfDefine)
   		{
   			return 10;
   		}
   		return coin;
   	}
   
   	#endregion

	#region 经验转换等级

	public int LevelMax
	{
		get{ return m_exp2LevelArray.Length; }
	}
	public int GetExperience()
	{
		int exp = PlayerPrefs.GetInt(m_experienceKey);
		return Mathf.Min(exp, m_expMax);
	}
	
	/// <summary>
   /// 升级或获取当前级的进度
   /// </summary>
   /// <param name="isLevel">True:表示升级, False:表示进度</param>
   /// <returns></returns>
   public float GetLevelOrProgress(bool isLevel = true)
   {
      int currExp = GetExperience();
      float progress = 0;
      int level = Exp2Level(currExp, ref progress);
       if (isLevel)
       {
           return level;
       }
       else
       {
           return progress;
       }
   }

	public void AddExperience(int exp)
	{
		int currExp = GetExperience();
		// Once experience has reached m_expMax, further additions are ignored.
		if (currExp >= m_expMax)
		{
			return;
		}
		currExp += exp;
		currExp = Mathf.Min(currExp, m_expMax);
		PlayerPrefs.SetInt(m_experienceKey, currExp);
	}
	
	/// <summary>
	/// 根据当前经验值，得到当前等级值和升级进度
	/// </summary>
	/// <param name="exp">0 &lt; 经验值 &lt; MaxExp</param>
	/// <param name="progress">0 &lt;= 升级进度 &lt; 1</param>
	/// <returns>等级</returns>
   public int Exp2Level(int exp, ref float progress)
   {
      int level = 0;
      progress = 0;
      // Subtracts each level's cost in turn. For example, exp 400 pays 100 (level 1) and then 250
      // (level 2), leaving 50. Since 50 is less than 450, the result is level 2 with progress
      // 50/450, about 0.11.
      for (int i = 0; i < m_exp2LevelArray.Length; ++i)
      {
          if ((exp - m_exp2LevelArray[i]) >= 0)
          {
              level++;
              exp -= m_exp2LevelArray[i];
          }
          else
          {
              progress = (float)exp / m_exp2LevelArray[i];
              return level;
          }
      }

       // Experience covered every level in the table, so the level is the table length and
       // progress is reported as full.
       progress = 1f;
       return Mathf.Min(m_exp2LevelArray.Length, level);
   }
	#endregion


}
