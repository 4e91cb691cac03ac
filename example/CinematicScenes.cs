using UnityEngine;

/// <summary>
/// The cinematics: the intro movie (build index levelCount-2, which MenuContent.StartLevel loads
/// before the first level), the outro (movie, credits, soundtrack code) and the credits from the
/// menu. The animated intro of AnimationTimer is built by AnimatedIntro.
/// </summary>
public static partial class Scenes
{
	public static void Intro()
	{
		Movie(false, null);
	}

	public static void Outro()
	{
		OutroHandler outro = (OutroHandler)Make("Outro", null, typeof(OutroHandler)).GetComponent(typeof(OutroHandler));
		outro.credits = CreditsObject(true);
		outro.unlocks = Make("Unlocks", null);
		outro.movieUnlockText = (ChangeText)Make("UnlockText", outro.unlocks.transform, typeof(MeshRenderer), typeof(TextMesh), typeof(ChangeText)).GetComponent(typeof(ChangeText));
		outro.movie = Movie(true, outro);
		OutroSounds sounds = (OutroSounds)Make("OutroCamera", null, typeof(Camera), typeof(Animation), typeof(AudioSource), typeof(OutroSounds)).GetComponent(typeof(OutroSounds));
		sounds.oh = outro;
		Clip(sounds.gameObject, 20);
		sounds.audio.clip = new AudioClip("outroMusic", 20);
		sounds.maxPew = new AudioClip("maxPew", 1);
		sounds.monsterLaugh = new AudioClip("monsterLaugh", 1);
		sounds.zoomOut = new AudioClip("zoomOut", 2);
		sounds.loopAfterOutroMusic = new AudioClip("outroLoop", 30);
	}

	public static void Credits()
	{
		CreditsObject(false);
	}

	/// <summary>The intro of AnimationTimer: a flying camera with the music and two animated props.</summary>
	public static void AnimatedIntro()
	{
		Make("Tools", null, typeof(Tools));
		GameObject cam = Make("IntroCamera", null, typeof(Camera), typeof(Animation), typeof(AudioSource), typeof(AnimationTimer));
		cam.audio.clip = new AudioClip("introMusic", 40);
		Clip(cam, 40);
		Make("Title", cam.transform, typeof(MeshRenderer), typeof(AlphaTweenOffAfterSecs));
		AnimationTimer timer = (AnimationTimer)cam.GetComponent(typeof(AnimationTimer));
		timer.animation01 = Clip(Make("Hand", null, typeof(Animation)), 40);
		timer.animation02 = Clip(Make("Letter", null, typeof(Animation)), 40);
		timer.letterDrop = new AudioClip("letterDrop", 2);
		timer.maxIdea = new AudioClip("maxIdea", 2);
		timer.maxDrawing1 = new AudioClip("maxDrawing1", 2);
		timer.monsterAlive = new AudioClip("monsterAlive", 2);
		timer.maxDrawing2 = new AudioClip("maxDrawing2", 2);
	}

	// The animation "Take 001" of the given length, played from the start.
	static GameObject Clip(GameObject go, float length)
	{
		go.animation.clip = new AnimationClip("Take 001", length);
		return go;
	}

	static GameObject Movie(bool isOutro, OutroHandler outro)
	{
		GameObject go = Make(isOutro ? "OutroMovie" : "IntroMovie", null, typeof(MeshRenderer), typeof(MovieTextureHandler));
		MovieTextureHandler handler = (MovieTextureHandler)go.GetComponent(typeof(MovieTextureHandler));
		handler.mt = new MovieTexture(go.name, isOutro ? 10 : 30, new AudioClip(go.name, isOutro ? 10 : 30));
		go.renderer.material.mainTexture = handler.mt;
		handler.isOutro = isOutro;
		handler.oh = outro;
		handler.frame = Make("Frame", go.transform);
		return go;
	}

	static GameObject CreditsObject(bool inOutro)
	{
		GameObject go = Make("Credits", null, typeof(CreditsHandler));
		((CreditsHandler)go.GetComponent(typeof(CreditsHandler))).inOutro = inOutro;
		return go;
	}
}
