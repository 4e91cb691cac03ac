/*
 * Runs a language-choice overlay over the menu. Show hides the language button, logo and GUI
 * camera, then reveals the flags and a dark backdrop and starts a fade. Update advances that fade
 * one step per frame for COUNT_TO frames, and the glow objects are activated only when it ends.
 * LangChoosen maps a glow name to a SettingsHandler language and saves it to PlayerPrefs. Hide
 * then restores the menu, and ShowMainMenu is called.
 */
using UnityEngine;

public class LanguageSelector : MonoBehaviour {
	
	public MenuContent mc ;
	public FlagGlow[] glows ;
	
	public GameObject flags ;
	public GameObject fadeToBlack ;
	public GameObject langButton ;
	
	private bool fadeIn ;
	private int count ;
	/// <summary>
	/// A count of frames, not seconds: 30 steps last half a second at 60 frames per second.
	/// </summary>
	private int COUNT_TO = 30 ;
	/// <summary>
	/// While true, Update turns mc.guiCam off again every frame, overriding anything that
	/// re-enables it, until LangChoosen clears the flag.
	/// </summary>
	public bool showing;
	
	void Start(){
		// Glows stay inactive until FadeInExec completes.
		flags.active = false ;
		for(int i = 0 ; i < glows.Length ; i ++){
			glows[i].active = false ;
		}
		fadeToBlack.gameObject.active = false ;
	}
	
	public void Show(){
		showing = true;
		langButton.active = false ;
		mc.logo.active = false ;
		mc.guiCam.enabled = false ;
		flags.active = true ;
		for(int i = 0 ; i < glows.Length ; i ++){
			glows[i].renderer.enabled = false ;
		}
		fadeToBlack.gameObject.active = true ;
		
		FadeIn() ;
	}
	
	void Update(){
		
		
		if(fadeIn)
			FadeInExec() ;
		
		if(showing)
			mc.guiCam.enabled = false ;
		
		
	}
	
	private void FadeInExec(){
		flags.renderer.material.color = new Color(flags.renderer.material.color.r, flags.renderer.material.color.g, flags.renderer.material.color.b, 
		                                           Tween.easeInOutRegular(count, 0, 1, COUNT_TO)) ;
		fadeToBlack.renderer.material.color = new Color(fadeToBlack.renderer.material.color.r, fadeToBlack.renderer.material.color.g, fadeToBlack.renderer.material.color.b, 
		                                           Tween.easeInOutRegular(count, 0, 0.4f, COUNT_TO)) ;
		count ++ ;
		// On the COUNT_TO-th step the counter resets, the fade stops and the glows are activated.
		if(count >= COUNT_TO){
			count = 0 ;
			fadeIn = false ;
			for(int i = 0 ; i < glows.Length ; i ++){
				glows[i].active = true ;
			}
		}
	}
	
	public void FadeIn(){
		flags.renderer.material.color = new Color(flags.renderer.material.color.r, flags.renderer.material.color.g, flags.renderer.material.color.b, 
		                                           0) ;
		fadeToBlack.renderer.material.color = new Color(fadeToBlack.renderer.material.color.r, fadeToBlack.renderer.material.color.g, fadeToBlack.renderer.material.color.b, 
		                                           0) ;
		// Restarting from zero means calling Show again mid-fade begins from fully transparent.
		count = 0 ;
		fadeIn = true ;
	}
	
	/// <summary>
	/// Makes the flags and backdrop transparent but leaves them active, and does not clear showing;
	/// LangChoosen does that before calling it.
	/// </summary>
	public void Hide(){
		flags.renderer.material.color = new Color(flags.renderer.material.color.r, flags.renderer.material.color.g, flags.renderer.material.color.b, 
		                                           0) ;
		fadeToBlack.renderer.material.color = new Color(fadeToBlack.renderer.material.color.r, fadeToBlack.renderer.material.color.g, fadeToBlack.renderer.material.color.b, 
		                                           0) ;
		mc.logo.active = true ;
		mc.guiCam.enabled = true ;
		langButton.active = true ;
		for(int i = 0 ; i < glows.Length ; i ++){
			glows[i].active = false ;
		}
	}
	
	public void LangChoosen(string _name){
		
		// A name with no matching case leaves LANGUAGE unchanged, but the value is still saved and
		// the overlay still closes.
		switch(_name){
		case "Glow1" :
			Debug.Log ("ENG") ;
			SettingsHandler.instance.LANGUAGE = (int)SettingsHandler.Language.ENGLISH ;
			break ;
		case "Glow2":
			Debug.Log ("SPA") ;
			SettingsHandler.instance.LANGUAGE = (int)SettingsHandler.Language.SPANISH ;
			break ;
		case "Glow3":
			Debug.Log ("GER") ;
			SettingsHandler.instance.LANGUAGE = (int)SettingsHandler.Language.GERMAN ;
			break ;
		case "Glow4":
			Debug.Log ("FRA") ;
			SettingsHandler.instance.LANGUAGE = (int)SettingsHandler.Language.FRENCH ;
			break ;
		case "Glow5":
			Debug.Log ("DAN") ;
			SettingsHandler.instance.LANGUAGE = (int)SettingsHandler.Language.DANISH ;
			break ;
		case "Glow6":
			Debug.Log ("SWE") ;
			SettingsHandler.instance.LANGUAGE = (int)SettingsHandler.Language.SWEDISH ;
			break ;
		case "Glow7":
			Debug.Log ("ITA") ;
			SettingsHandler.instance.LANGUAGE = (int)SettingsHandler.Language.ITALIAN ;
			break ;
		case "Glow8":
			Debug.Log ("DUT") ;
			SettingsHandler.instance.LANGUAGE = (int)SettingsHandler.Language.DUTCH ;
			break ;
		}
		
		showing = false ;
		// Saved as the enum's integer value turned into a string by concatenation with "".
		PlayerPrefs.SetString("language", SettingsHandler.instance.LANGUAGE + "") ;
		Hide() ;
		mc.ShowMainMenu() ;
	}
}
