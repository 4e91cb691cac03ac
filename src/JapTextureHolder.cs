/*
 * Holds Japanese-language textures and prefabs assigned in the inspector, and finds a texture from
 * an English label or key string. GetTextureFromText is a plain string switch: callers pass the
 * button text and get the matching texture, or null when no case matches. GetJapeneseButtonPrefab
 * hands out the prefab field. Start is empty, so no call order is needed here.
 */
using UnityEngine;

public class JapTextureHolder : MonoBehaviour {
	public Texture2D back_Tex ;

	public Texture2D startGame_Tex ;
	public Texture2D extras_Tex ;
	public Texture2D profiles_Tex ;


	public Texture2D world1_Tex ;
	public Texture2D world2_Tex ;
	public Texture2D world3_Tex ;
	/// <summary>
	/// Returned for the key "WorldLocked", not for a label like the three world keys.
	/// </summary>
	public Texture2D world_locked_Tex ;


	/// <summary>
	/// Keys map one to one, from "Level1" to level1_Tex through "Level15" to level15_Tex.
	/// </summary>
	public Texture2D level1_Tex ;
	public Texture2D level2_Tex ;
	public Texture2D level3_Tex ;
	public Texture2D level4_Tex ;
	public Texture2D level5_Tex ;
	public Texture2D level6_Tex ;
	public Texture2D level7_Tex ;
	public Texture2D level8_Tex ;
	public Texture2D level9_Tex ;
	public Texture2D level10_Tex ;
	public Texture2D level11_Tex ;
	public Texture2D level12_Tex ;
	public Texture2D level13_Tex ;
	public Texture2D level14_Tex ;
	public Texture2D level15_Tex ;

	public Texture2D credits_Tex ;

	public Texture2D unlock1_Tex ;
	public Texture2D unlock2_Tex ;
	public Texture2D unlock3_Tex ;
	public Texture2D unlock4_Tex ;
	/// <summary>
	/// The ul_ toggles come in on/off pairs, chosen by keys with an "_on" or "_off" suffix, such as
	/// "Speedmode_off".
	/// </summary>
	public Texture2D ul_playground_Tex ;
	public Texture2D ul_fullmarker_on_Tex ;
	public Texture2D ul_speedmode_on_Tex ;
	public Texture2D ul_supermax_on_Tex ;
	public Texture2D ul_fullmarker_off_Tex ;
	public Texture2D ul_speedmode_off_Tex ;
	public Texture2D ul_supermax_off_Tex ;

	public Texture2D chooseSaveSlot_Tex ;
	public Texture2D delete_Tex ;
	public Texture2D yes_Tex ;
	public Texture2D no_Tex ;


	/// <summary>
	/// GetTextureFromText has no case for the igm_ and elf_ textures or for delete_Tex, so these
	/// can be read only through the public fields.
	/// </summary>
	public Texture2D igm_paused_Tex ;
	public Texture2D igm_resume_Tex ;
	public Texture2D igm_retry_Tex ;
	public Texture2D igm_menu_Tex ;


	public Texture2D elf_title_Tex ;
	public Texture2D elf_retry_Tex ;
	public Texture2D elf_continue_Tex ;
	public Texture2D elf_menu_Tex ;
	public Texture2D elf_cheater_Tex ;
	public Texture2D elf_newBestTime_Tex ;
	public Texture2D elf_newWorldUnlocked_Tex ;
	public Texture2D elf_superMaxUnlocked_Tex ;
	public Texture2D elf_fullMarkerUnlocked_Tex ;
	public Texture2D elf_speedModeUnlocked_Tex ;
	public Texture2D elf_playgroundUnlocked_Tex ;


	/// <summary>
	/// Only prefab is returned by GetJapeneseButtonPrefab; inGameButtonPrefab and hintPrefab are
	/// reachable only as public fields.
	/// </summary>
	public GameObject prefab ;
	public GameObject inGameButtonPrefab ;
	public GameObject hintPrefab ;
	
	

	void Start () {
		
	}

	/// <summary>
	/// Matching is exact and case-sensitive, so "BACK" finds back_Tex but "Back" falls to default
	/// and returns null. A null argument also reaches default. Callers must handle a null result.
	/// </summary>
	public Texture2D GetTextureFromText(string _txt){

		switch (_txt)
		{
		case "BACK":
			return back_Tex;
		case "START GAME":
			return startGame_Tex;
		case "PROFILES":
			return profiles_Tex;
		case "EXTRAS":
			return extras_Tex;
		case "World1":
			return world1_Tex;
		case "World2":
			return world2_Tex;
		case "World3":
			return world3_Tex;
		case "Level1":
			return level1_Tex;
		case "Level2":
			return level2_Tex;
		case "Level3":
			return level3_Tex;
		case "Level4":
			return level4_Tex;
		case "Level5":
			return level5_Tex;
		case "Level6":
			return level6_Tex;
		case "Level7":
			return level7_Tex;
		case "Level8":
			return level8_Tex;
		case "Level9":
			return level9_Tex;
		case "Level10":
			return level10_Tex;
		case "Level11":
			return level11_Tex;
		case "Level12":
			return level12_Tex;
		case "Level13":
			return level13_Tex;
		case "Level14":
			return level14_Tex;
		case "Level15":
			return level15_Tex;
		case "Credits":
			return credits_Tex;
					
		case "Unlock1":
			return unlock1_Tex;
		case "Unlock2":
			return unlock2_Tex;
		case "Unlock3":
			return unlock3_Tex;
		case "Unlock4":
			return unlock4_Tex;
		case "Playground":
			return ul_playground_Tex;
		case "Fullmarker_on":
			return ul_fullmarker_on_Tex;
		case "Speedmode_on":
			return ul_speedmode_on_Tex;
		case "Supermax_on":
			return ul_supermax_on_Tex;
		case "Fullmarker_off":
			return ul_fullmarker_off_Tex;
		case "Speedmode_off":
			return ul_speedmode_off_Tex;
		case "Supermax_off":
			return ul_supermax_off_Tex;
			
		case "ChooseSaveSlot":
			return chooseSaveSlot_Tex;
		case "No":
			return no_Tex;
		case "Yes":
			return yes_Tex;
		case "WorldLocked":
			return world_locked_Tex;
			
			
		default :
			return null ;
		}


	}

	public GameObject GetJapeneseButtonPrefab(){
		return prefab ;
	}

}
