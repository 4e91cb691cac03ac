/*
 * Turns totals from a SaveHandler into unlock flags by comparing them with static thresholds. The
 * flags stay false until Check runs.
 */
using UnityEngine;

public class UnlockChecker {

	public bool playgroundUnlocked;
	public bool fullMarkerUnlocked;	
	public bool supermaxUnlocked;
	public bool speedModeUnlocked;
	public bool musicUnlocked;
	public bool pirateWorldUnlocked;
	public bool robotWorldUnlocked;
	public static int unlockSupermaxSecrets = 40;
	public static int unlockFullMarkerPickups = 400;
	public static int unlockPlaygroundPickups = 150;
	public static int unlockSpeedmodeSpeedRuns = 5;
	
	public void Check(SaveHandler save){
		
		// The cheat path sets four flags and returns, leaving music and both world flags as they
		// were.
		if(SettingsHandler.IsCheatCodeEntered()){		
			playgroundUnlocked 		= true;
			fullMarkerUnlocked 		= true;
			supermaxUnlocked 		= true;	
			speedModeUnlocked		= true;
			return;
		}
			
		
		// A null save clears five flags; the world flags keep their previous values.
		if(save == null){
			
			playgroundUnlocked 		= false;
			fullMarkerUnlocked 		= false;
			supermaxUnlocked 		= false;	
			speedModeUnlocked		= false;
			musicUnlocked 			= false;
			return;
		}		
		
		playgroundUnlocked 		= isPlaygroundUnlocked(save); 
		fullMarkerUnlocked 		= isFullMarkerUnlocked(save); 
		supermaxUnlocked 		= isSupermaxUnlocked(save); 		
		speedModeUnlocked 		= isSpeedmodeUnlocked(save); 
		musicUnlocked 			= isMusicUnlocked(save);
		pirateWorldUnlocked 	= isPirateWorldUnlocked(save);
		robotWorldUnlocked 		= isRobotWorldUnlocked(save);
	}

	/// <summary>
	/// This is not an override, so it runs only when called through an UnlockChecker reference, and
	/// it leaves out the world flags.
	/// </summary>
	public string ToString(){
		return 	" playgroundUnlocked : " + playgroundUnlocked + 
				" fullMarkerUnlocked : " + fullMarkerUnlocked + 
				" supermaxUnlocked : " + supermaxUnlocked +
				" speedModeUnlocked : " + speedModeUnlocked +
				" musicUnlocked : " + musicUnlocked;
	}
	
	bool isPlaygroundUnlocked(SaveHandler save){
		// Thresholds are inclusive: 150 total pickups unlock the playground, and 149 don't.
		if(save.GetTotalPickups() >= unlockPlaygroundPickups){
			return true;
		}
		return false;
	}
	
	bool isFullMarkerUnlocked(SaveHandler save){
		if(save.GetTotalPickups() >= unlockFullMarkerPickups){
			return true;
		}
		return false;
	}
	
	bool isSupermaxUnlocked(SaveHandler save){
		if(save.GetTotalSecrets() >= unlockSupermaxSecrets){
			return true;
		}
		return false;		
	}
	
	bool isSpeedmodeUnlocked(SaveHandler save){
		if(save.GetTotalSpeedRuns() >= unlockSpeedmodeSpeedRuns){
			return true;
		}
		return false;		
	}

	bool isMusicUnlocked(SaveHandler save){
		// Music needs the highest completed level to equal exactly 15, while the worlds use
		// at-least checks, 5 for pirate and 10 for robot.
		if(save.GetHighstCompletedLevel() == 15){
			return true;
		}
		return false;		
	}
	
	bool isPirateWorldUnlocked(SaveHandler save){
		if(save.GetHighstCompletedLevel() >= 5){
			return true;
		}
		return false;		
	}
	
	bool isRobotWorldUnlocked(SaveHandler save){
		if(save.GetHighstCompletedLevel() >= 10){
			return true;
		}
		return false;		
	}
	
}
