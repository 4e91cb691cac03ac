using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Save slots and level progress, kept in PlayerPrefs with one key per slot and level:
/// "slot1_level3" = "pickups,bestTime,speedRun(0/1),secretId;secretId". An empty or missing value
/// means the level is not completed in that slot.
/// </summary>
public class SaveHandler : MonoBehaviour
{
	public static SaveHandler instance;
	
	const int SLOTS = 3;
	const int LEVELS = 15;
	
	public int activeSlot; //1-based, 0 = no slot chosen
	
	void Awake()
	{
		instance = this;
		// Loader's object is not kept by itself, and the save data must outlive the menu scene.
		DontDestroyOnLoad(gameObject);
	}
	
	public string[] GetSlotInfo()
	{
		string[] info = new string[SLOTS];
		for(int i=0;i<SLOTS;i++)
		{
			// Entry i is slot i+1, written as "percentage,seconds".
			info[i] = Percentage(i+1)+","+Seconds(i+1);
		}
		return info;
	}
	
	public bool IsSlotEmpty(int slot)
	{
		// A slot with any completed level is not empty.
		return Completed(slot)==0;
	}
	
	public void DeleteSlot(int slot)
	{
		for(int level=1;level<=LEVELS;level++)
		{
			// Keys are overwritten with an empty string, which Read treats as not completed.
			PlayerPrefs.SetString(Key(slot, level), "");
		}
	}
	
	public LevelData GetLevelData(int level)
	{
		return Read(activeSlot, level);
	}
	
	public void SaveGame(int level, int time, int score, int[] secrets)
	{
		if(activeSlot==0)
		{
			return;
		}
		LevelData data = Read(activeSlot, level);
		// On the first save of a level, bestTime starts at this time and pickups at 0, so the
		// checks below take the new values.
		if(data==null)
		{
			data = new LevelData();
			data.bestTime = time;
			data.secretsArr = new int[0];
		}
		if(time<data.bestTime)
		{
			data.bestTime = time;
		}
		if(score>data.pickups)
		{
			data.pickups = score;
		}
		// Same rule as EndLevelFeedback's medal: strictly under the target time.
		if(time<Consts.fastTimeOnLevels[level-1])
		{
			// level is 1-based, hence level-1 into the table. Once set, speedRun is never cleared
			// by a slower run.
			data.speedRun = true;
		}
		// Merges without duplicates: stored 2;5 plus new 5,7 gives 2;5;7.
		List<int> ids = new List<int>(data.secretsArr);
		for(int i=0;i<secrets.Length;i++)
		{
			if(!ids.Contains(secrets[i]))
			{
				ids.Add(secrets[i]);
			}
		}
		data.secretsArr = ids.ToArray();
		Write(activeSlot, level, data);
	}
	
	/// <summary>
	/// This is the highest-numbered completed level, not a count; levels 1, 2 and 5 done give 5.
	/// </summary>
	public int GetHighstCompletedLevel()
	{
		int highest = 0;
		for(int level=1;level<=LEVELS;level++)
		{
			if(Read(activeSlot, level)!=null)
			{
				highest = level;
			}
		}
		return highest;
	}
	
	public int GetTotalPickups()
	{
		return Total(activeSlot, delegate(LevelData d) { return d.pickups; });
	}
	
	public int GetTotalMaxPickups()
	{
		return Sum(Consts.pickUpsOnLevels);
	}
	
	public int GetTotalSecrets()
	{
		return Total(activeSlot, delegate(LevelData d) { return d.secretsArr.Length; });
	}
	
	public int GetTotalMaxSecrets()
	{
		return Sum(Consts.secretsOnLevels);
	}
	
	public int GetTotalSpeedRuns()
	{
		return Total(activeSlot, delegate(LevelData d) { return d.speedRun ? 1 : 0; });
	}
	
	public int GetTotalPercentage()
	{
		return Percentage(activeSlot);
	}
	
	public string GetTotalTime()
	{
		return Tools.ConvertSecsToHoursMinuts(Seconds(activeSlot));
	}
	
	// Average of the pickup, secret and completed-level ratios against their maxima, x100, rounded down.
	int Percentage(int slot)
	{
		// Example: 50 of 100 pickups, 3 of 10 secrets and 3 of 15 levels give (0.5 + 0.3 + 0.2) *
		// 100 / 3 = 33.3, returned as 33.
		float pickups = Total(slot, delegate(LevelData d) { return d.pickups; }) / (float)GetTotalMaxPickups();
		float secrets = Total(slot, delegate(LevelData d) { return d.secretsArr.Length; }) / (float)GetTotalMaxSecrets();
		float levels = Completed(slot) / (float)LEVELS;
		return (int)((pickups + secrets + levels) * 100 / 3);
	}
	
	int Completed(int slot)
	{
		return Total(slot, delegate(LevelData d) { return 1; });
	}
	
	int Seconds(int slot)
	{
		return Total(slot, delegate(LevelData d) { return d.bestTime; });
	}
	
	// The sum of value over the levels completed in the slot.
	int Total(int slot, System.Converter<LevelData, int> value)
	{
		int total = 0;
		for(int level=1;level<=LEVELS;level++)
		{
			LevelData data = Read(slot, level);
			if(data!=null)
			{
				total += value(data);
			}
		}
		return total;
	}
	
	int Sum(int[] values)
	{
		int total = 0;
		for(int i=0;i<values.Length;i++)
		{
			total += values[i];
		}
		return total;
	}
	
	string Key(int slot, int level)
	{
		return "slot"+slot+"_level"+level;
	}
	
	LevelData Read(int slot, int level)
	{
		string s = PlayerPrefs.GetString(Key(slot, level));
		// A missing key gives an empty string, so it reads as not completed.
		if(s=="")
		{
			return null;
		}
		string[] parts = s.Split(',');
		LevelData data = new LevelData();
		data.pickups = int.Parse(parts[0]);
		data.bestTime = int.Parse(parts[1]);
		data.speedRun = parts[2]=="1";
		string[] ids = parts[3].Split(new char[] {';'}, System.StringSplitOptions.RemoveEmptyEntries);
		data.secretsArr = new int[ids.Length];
		for(int i=0;i<ids.Length;i++)
		{
			data.secretsArr[i] = int.Parse(ids[i]);
		}
		return data;
	}
	
	void Write(int slot, int level, LevelData data)
	{
		string ids = "";
		for(int i=0;i<data.secretsArr.Length;i++)
		{
			if(i>0)
			{
				ids += ";";
			}
			ids += data.secretsArr[i];
		}
		// With no secrets the record ends in a comma, as "12,80,0,". Read's RemoveEmptyEntries
		// turns that into an empty array.
		PlayerPrefs.SetString(Key(slot, level), data.pickups+","+data.bestTime+","+(data.speedRun ? "1" : "0")+","+ids);
	}
}
