/*
 * Builds audio objects in a running level and checks how they are heard. It covers the Audio
 * script's start delay, its 2D falloff and its pause on freeze, the ambience player's zone
 * players, the music looper's areas and the Wii looper, beat-timed sound objects, the mixer's
 * fades and the metronome itself. The static helpers build the pieces: Sound places a clip with an
 * Audio script, Looper fills the level's soundLooper with two loops per part, Part reads one
 * part's AudioSource, and Enter sends OnTriggerEnter with Max's collider. Results are read from
 * AudioSource.played and from each source's state after Run or Engine.Step.
 */
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class SoundTests : Host
{
	static int Plays(AudioClip clip)
	{
		// Counts each start of the clip recorded in AudioSource.played, so a sound started twice
		// counts 2.
		return AudioSource.played.FindAll(s => s.clip == clip).Count;
	}

	// A sound the level places: its source with the clip and the Audio script that plays it.
	static Audio Sound(string name, Vector3 position, float length, bool looping)
	{
		GameObject go = Scenes.Make(name, null, typeof(AudioSource), typeof(Audio));
		go.transform.position = position;
		go.audio.clip = new AudioClip(name, length);
		// Left off so that only the Audio script starts the clip, after its own delay.
		go.audio.playOnAwake = false;
		Audio sound = (Audio)go.GetComponent(typeof(Audio));
		sound.looping = looping;
		return sound;
	}

	// The volume Audio gives at the listener's 2D distance: 1.2 at it, nothing past 250.
	static float Falloff(Audio sound)
	{
		Vector3 d = sound.transform.position - GameHandler.instance.audioListener.transform.position;
		// Only x and y count, so depth never lowers the volume. At 100 units, (1 - 100/250) * 1.2
		// = 0.72, and past 250 the clamp holds the volume at 0.
		return Mathf.Clamp01((1 - Mathf.Sqrt(d.x * d.x + d.y * d.y) / 250) * 1.2f);
	}

	static AudioClip[] Clips(string part)
	{
		// Index 0 and index 1 stand for loop areas 0 and 1, so a switch to area 1 shows up as clip
		// index 1.
		return new AudioClip[] { new AudioClip(part + "0", 10), new AudioClip(part + "1", 10) };
	}

	// The level's looper with a loop for two areas in every part.
	static MusicLooper Looper()
	{
		// The looper object comes with the level, and only its loop lists are replaced here.
		MusicLooper looper = (MusicLooper)GameObject.Find("soundLooper").GetComponent(typeof(MusicLooper));
		looper.basLoops = Clips("bas");
		looper.trommeLoops = Clips("tromme");
		looper.mid1Loops = Clips("mid1");
		looper.melodiLoops = Clips("melodi");
		return looper;
	}

	static AudioSource Part(string name)
	{
		return GameObject.Find("soundLooper").transform.Find(name).audio;
	}

	static void Enter(GameObject zone)
	{
		// Max's collider is used so that the zone reacts as if the player had walked in.
		zone.SendMessage("OnTriggerEnter", GameHandler.instance.max.collider);
	}

	[Fact]
	public void AmbienceZonesMusicAreasBeatEffectsAndFalloffPlayTogetherAndLoopsPauseWhileFrozen()
	{
		GameHandler gh = InLevel.Start();
		((AmbiencePlayer)Scenes.Make("Ambience", null, typeof(AmbiencePlayer)).GetComponent(typeof(AmbiencePlayer))).ambienceClip = new AudioClip("forest", 20);
		GameObject cave = Zone("CaveSound", Vector3.zero, new Vector3(1, 1, 1), typeof(AudioSource), typeof(EnviromentSoundTrigger));
		cave.audio.clip = new AudioClip("cave", 8);
		((EnviromentSoundTrigger)cave.GetComponent(typeof(EnviromentSoundTrigger))).soundVolume = 0.3f;
		MusicTrigger area = (MusicTrigger)Zone("MusicArea", Vector3.zero, new Vector3(1, 1, 1), typeof(MusicTrigger)).GetComponent(typeof(MusicTrigger));
		area.LoopArea = 1;
		area.melodiOn = false;
		MusicLooper looper = Looper();
		// Placing it 100 units along x gives a falloff of 0.72.
		Audio waterfall = Sound("waterfall", gh.audioListener.transform.position + new Vector3(100, 0, 0), 5, true);
		waterfall.autoPlay = true;
		// This is longer than the half second that Audio waits after the load, so the autoPlay
		// sounds have started.
		Run(0.6f);
		// ambience1 carries the level's ambience clip, while zone sounds use ambience2 and up.
		Assert.True(GameObject.Find("ambience1").audio.isPlaying);
		Assert.True(waterfall.audioSource.isPlaying);
		Assert.Equal(Falloff(waterfall), waterfall.audioSource.volume, 2);

		Enter(cave);
		Enter(area.gameObject);
		Run(1.2f);
		AudioSource zoneSound = GameObject.Find("ambience2").audio;
		Assert.True(zoneSound.isPlaying && zoneSound.clip == cave.audio.clip);
		// A band is checked for the zone's volume rather than one exact value.
		Assert.InRange(zoneSound.volume, 0.46f, 0.51f);
		// While Max stands in an environment zone the music parts sit at 0.7 instead of the usual
		// 0.8.
		Assert.Equal(0.7f, Part("bas").volume, 3);

		AudioClip splash = new AudioClip("splash", 0.5f);
		Tools.MakeSoundObject(Vector3.zero, splash, 200);
		// One step is not enough, because the splash waits for the metronome's next beat.
		Engine.Step(0.02f);
		Assert.False(Played(splash));
		Run(0.4f);
		Assert.True(Played(splash));
		Run(1.2f);
		// After the area entry, bas has moved to the area 1 loop. Melodi stays silent because the
		// area has melodiOn off.
		Assert.Same(looper.basLoops[1], Part("bas").clip);
		Assert.True(Part("bas").isPlaying);
		Assert.Equal(0, Part("melodi").volume);

		// Freeze toggles: the first call pauses the looping waterfall and the second resumes it.
		gh.Freeze();
		Run(0.1f);
		Assert.False(waterfall.audioSource.isPlaying);
		gh.Freeze();
		Run(0.1f);
		Assert.True(waterfall.audioSource.isPlaying);
		NoErrors();
	}

	[Fact]
	public void ABeatSoundWaitsForTheNextEighthPlaysOnceWhereItWasMadeAndIsCleanedUp()
	{
		InLevel.Start();
		Run(0.5f);
		GameObject rock = Scenes.Make("Rock", null);
		AudioClip hit = new AudioClip("hit", 0.5f);
		// Two sounds are made on the same rock at the same point, and only hit is followed.
		Tools.MakeSoundObject(rock, new Vector3(30, 5, 0), hit, 200);
		Tools.MakeSoundObject(rock, new Vector3(30, 5, 0), new AudioClip("other", 0.5f), 200);
		Metronom metronom = Metronom.getInstance();
		int beat = metronom.beatSub8Counter;
		// Until the eighth counter moves, the clip must not have started.
		while (metronom.beatSub8Counter == beat)
		{
			Assert.False(Played(hit));
			Engine.Step(0.02f);
		}
		Engine.Step(0.02f);
		GameObject sound = GameObject.Find("sound");
		Assert.Equal(new Vector3(30, 5, 0), sound.transform.position);
		Assert.Equal(250, ((Audio)sound.GetComponent(typeof(Audio))).soundDist);
		Assert.True(sound.audio.isPlaying);
		Run(3);
		Assert.Equal(1, Plays(hit));
		// Once the clip ends, its object is destroyed and the WaitForMetronome that held it is
		// gone from the rock.
		Assert.True(sound == null);
		Assert.Null(rock.GetComponent(typeof(WaitForMetronome)));
		// With the soundController gone, a new sound does not wait for a beat. After one step it
		// is recorded at the point with no AudioSource.
		Object.Destroy(GameObject.Find("soundController"));
		Run(0.1f);
		AudioClip late = new AudioClip("late", 0.5f);
		Tools.MakeSoundObject(rock, new Vector3(30, 5, 0), late, 200);
		Engine.Step(0.02f);
		Assert.True(AudioSource.played.Exists(p => p.clip == late && p.source == null && p.position == new Vector3(30, 5, 0)));
		NoErrors();
	}

	[Fact]
	public void AudioWaitsHalfASecondAfterTheLoadThenFallsOffLinearlyWithTwoDimensionalDistance()
	{
		GameHandler gh = InLevel.Start();
		Vector3 ear = gh.audioListener.transform.position;
		// The x/y distance is sqrt(60*60 + 80*80) = 100, which gives 0.72, and the 500 in z is
		// ignored.
		Audio near = Sound("near", ear + new Vector3(60, 80, 500), 5, true);
		// 260 units lies past 250, so its volume clamps to 0 even though it is playing.
		Audio far = Sound("far", ear + new Vector3(260, 0, 0), 5, true);
		near.autoPlay = far.autoPlay = true;
		Run(0.1f);
		// Nothing plays 0.1 seconds after the load, and by 0.6 seconds both have started.
		Assert.False(near.audioSource.isPlaying);
		Run(0.5f);
		Assert.True(near.audioSource.isPlaying && far.audioSource.isPlaying);
		Assert.Equal(0.72f, near.audioSource.volume, 2);
		Assert.Equal(0, far.audioSource.volume);
		near.transform.position = ear + new Vector3(0, 200, 0);
		Run(0.1f);
		// At 200 units the volume falls to (1 - 200/250) * 1.2 = 0.24.
		Assert.Equal(0.24f, near.audioSource.volume, 2);
		NoErrors();
	}

	[Fact]
	public void AOneShotPlaysItsLengthOnceAndIsNotResumedAfterAFreeze()
	{
		GameHandler gh = InLevel.Start();
		Run(0.5f);
		Audio shot = Sound("shot", gh.audioListener.transform.position, 0.5f, false);
		// With externalControl set, the sound plays only when PlaySound is called.
		shot.externalControl = true;
		Run(0.1f);
		shot.PlaySound();
		Run(0.3f);
		Assert.True(shot.audioSource.isPlaying);
		Run(1);
		// After its 0.5 seconds the one-shot has stopped and cleared its play flag.
		Assert.False(shot.play || shot.audioSource.isPlaying);
		shot.PlaySound();
		Run(0.1f);
		gh.Freeze();
		Run(0.1f);
		Assert.False(shot.audioSource.isPlaying);
		// Unfreezing does not restart a one-shot that the freeze stopped, so the clip counts two
		// starts in all.
		gh.Freeze();
		Run(0.5f);
		Assert.False(shot.audioSource.isPlaying);
		Assert.Equal(2, Plays(shot.audio.clip));
		NoErrors();
	}

	[Fact]
	public void AOneShotWithoutExternalControlIsHeardToItsEndOnce()
	{
		GameHandler gh = InLevel.Start();
		Run(0.5f);
		Audio shot = Sound("shot", gh.audioListener.transform.position, 0.5f, false);
		Run(0.1f);
		shot.PlaySound();
		Run(0.3f);
		Assert.True(shot.audioSource.isPlaying);
		Run(1);
		// Without externalControl the one-shot still ends after its length and is started only
		// once.
		Assert.False(shot.audioSource.isPlaying);
		Assert.Equal(1, Plays(shot.audio.clip));
		NoErrors();
	}

	[Fact]
	public void MusicFadesOnRealTimeThroughAFreezeAndNoMusicSilencesIt()
	{
		GameHandler gh = InLevel.Start();
		AudioMixer mixer = AudioMixer.Instance;
		Assert.Equal(0.8f, Part("bas").volume, 3);
		gh.Freeze();
		// This fade from 0.8 to 0.2 over one second runs while frozen. Halfway through it is near
		// 0.5, and after 1.1 seconds it has reached 0.2.
		mixer.startFade(0.8f, 0.2f, 1);
		Run(0.5f);
		Assert.InRange(Part("bas").volume, 0.45f, 0.55f);
		Run(0.6f);
		Assert.Equal(0.2f, Part("bas").volume, 3);
		// With noMusic set, a fade up to 1 still leaves the parts and MusicLvl at 0.
		mixer.noMusic = true;
		mixer.startFade(0.2f, 1, 0.1f);
		Run(0.2f);
		Assert.Equal(0, Part("bas").volume);
		Assert.Equal(0, mixer.MusicLvl);
		NoErrors();
	}

	static GameObject EnvironmentZone(string clip, float volume)
	{
		// Only the zone's AudioSource carries the clip, and the ambience player's own sources play
		// it.
		GameObject zone = Zone(clip + "Zone", Vector3.zero, new Vector3(1, 1, 1), typeof(AudioSource), typeof(EnviromentSoundTrigger));
		zone.audio.clip = new AudioClip(clip, 8);
		((EnviromentSoundTrigger)zone.GetComponent(typeof(EnviromentSoundTrigger))).soundVolume = volume;
		return zone;
	}

	[Fact]
	public void ASecondZoneTakesTheSecondPlayerAndLeavingFadesOutFasterFreesItAndRaisesTheMusic()
	{
		GameHandler gh = InLevel.Start();
		Scenes.Make("Ambience", null, typeof(AmbiencePlayer));
		GameObject cave = EnvironmentZone("cave", 0.3f);
		GameObject wind = EnvironmentZone("wind", 0.1f);
		Run(0.1f);
		AudioSource first = GameObject.Find("ambience2").audio, second = GameObject.Find("ambience3").audio;
		// A collider other than Max's claims no player, so ambience2 stays without a clip.
		cave.SendMessage("OnTriggerEnter", GameObject.Find("Ledge").collider);
		Run(0.1f);
		Assert.Null(first.clip);
		Enter(cave);
		Enter(wind);
		Run(1.1f);
		// Zones take free players in entry order, so cave gets ambience2 and wind gets ambience3.
		Assert.Same(cave.audio.clip, first.clip);
		Assert.Same(wind.audio.clip, second.clip);
		// The zone with soundVolume 0.3 plays louder than the one with 0.1.
		Assert.InRange(first.volume, 0.46f, 0.51f);
		Assert.InRange(second.volume, 0.26f, 0.31f);
		Assert.Equal(0.7f, Part("bas").volume, 3);
		// Leaving the cave fades its player out within 0.4 seconds, stops it and clears its clip,
		// while wind keeps playing.
		cave.SendMessage("OnTriggerExit", gh.max.collider);
		Run(0.4f);
		Assert.False(first.isPlaying);
		Assert.Null(first.clip);
		Assert.True(second.isPlaying);
		Run(0.2f);
		// By 0.6 seconds after leaving, the music is back at 0.8 even though wind is still
		// playing.
		Assert.Equal(0.8f, Part("bas").volume, 3);
		NoErrors();
	}

	[Fact]
	public void AZoneReenteredWhileFadingOutTakesItsPlayerBackAndFreesItOnTheNextExit()
	{
		GameHandler gh = InLevel.Start();
		Scenes.Make("Ambience", null, typeof(AmbiencePlayer));
		GameObject cave = EnvironmentZone("cave", 0.3f);
		Run(0.1f);
		AudioSource first = GameObject.Find("ambience2").audio, second = GameObject.Find("ambience3").audio;
		Enter(cave);
		Run(1.1f);
		cave.SendMessage("OnTriggerExit", gh.max.collider);
		Run(0.1f);
		// Entering again 0.1 seconds into the fade-out takes back ambience2 instead of a new
		// player, so ambience3 stays unused.
		Enter(cave);
		Run(1.1f);
		Assert.InRange(first.volume, 0.46f, 0.51f);
		Assert.Null(second.clip);
		// The next exit frees ambience2 as usual.
		cave.SendMessage("OnTriggerExit", gh.max.collider);
		Run(0.4f);
		Assert.False(first.isPlaying || second.isPlaying);
		Assert.Null(first.clip);
		NoErrors();
	}

	[Fact]
	public void MusicAreasChangeAllPartsOnTheNextMeasureEvenForARespawnedMax()
	{
		GameHandler gh = InLevel.Start();
		MusicLooper looper = Looper();
		looper.melodiLoops = new AudioClip[] { new AudioClip("melodi0", 10) };
		MusicTrigger area = (MusicTrigger)Zone("MusicArea", Vector3.zero, new Vector3(1, 1, 1), typeof(MusicTrigger)).GetComponent(typeof(MusicTrigger));
		area.LoopArea = 1;
		area.mid1On = false;
		Run(0.1f);
		// A collider other than Max's leaves the area at 0.
		area.SendMessage("OnTriggerEnter", GameObject.Find("Ledge").collider);
		Assert.Equal(0, looper.tempLoopArea);
		// Max dies and respawns within the three seconds before he enters.
		gh.max.SendMessage("OnDeath");
		Run(3);
		Enter(area.gameObject);
		Metronom metronom = Metronom.getInstance();
		AudioClip before = Part("bas").clip;
		int measure = metronom.measure;
		// The parts keep their clips until the metronome's measure changes.
		while (metronom.measure == measure)
		{
			Assert.Same(before, Part("bas").clip);
			Engine.Step(0.02f);
		}
		Engine.Step(0.02f);
		Assert.Same(looper.basLoops[1], Part("bas").clip);
		Assert.Same(looper.trommeLoops[1], Part("tromme").clip);
		Assert.True(Part("bas").isPlaying && Part("mid1").isPlaying);
		// mid1 keeps playing in step, but at volume 0, because the area has mid1On off.
		Assert.Equal(0, Part("mid1").volume);
		// melodiLoops has no entry for area 1, so melodi is left without a clip.
		Assert.Null(Part("melodi").clip);
		NoErrors();
	}

	[Fact]
	public void TheWiiLooperChangesLoopsOnTheMeasurePlaysPauseMusicWhileFrozenAndResumes()
	{
		GameHandler gh = InLevel.Start();
		// Added to the same soundLooper object, whose musicLoop, secondaryLoop and pauseMusic
		// children are checked below.
		MusicLooperWii wii = (MusicLooperWii)GameObject.Find("soundLooper").AddComponent(typeof(MusicLooperWii));
		wii.pauseMusic = new AudioClip("pause", 30);
		MusicTriggerWii zone = (MusicTriggerWii)Zone("WiiMusic", Vector3.zero, new Vector3(1, 1, 1), typeof(MusicTriggerWii)).GetComponent(typeof(MusicTriggerWii));
		zone.changeToLoop = new AudioClip("loopA", 20);
		zone.secondaryLoop = new AudioClip("loopB", 20);
		ChangeMusicTempo tempo = (ChangeMusicTempo)Zone("Tempo", Vector3.zero, new Vector3(1, 1, 1), typeof(ChangeMusicTempo)).GetComponent(typeof(ChangeMusicTempo));
		tempo.newTempo = 120;
		tempo.newPausemusic = new AudioClip("pause2", 30);
		Run(0.1f);
		Enter(zone.gameObject);
		Run(2.7f);
		AudioSource main = Part("musicLoop"), pause = Part("pauseMusic");
		Assert.True(main.isPlaying && main.clip == zone.changeToLoop);
		Assert.Same(zone.secondaryLoop, Part("secondaryLoop").clip);
		// Entering the same zone again does not restart its loop, so changeToLoop is started only
		// once.
		Enter(zone.gameObject);
		Run(2.7f);
		Assert.Equal(1, Plays(zone.changeToLoop));
		// The tempo zone sets the metronome's tempo at once and swaps in the pause music that
		// plays while frozen.
		Enter(tempo.gameObject);
		Assert.Equal(120, Metronom.getInstance().tempo);
		Assert.False(pause.isPlaying);
		gh.Freeze();
		Run(0.5f);
		// This is the main loop's position when frozen. After unfreezing it resumes within 0.2
		// seconds of this point, not from the start.
		float at = main.time;
		Assert.False(main.isPlaying);
		Assert.True(pause.isPlaying && pause.clip == tempo.newPausemusic);
		gh.Freeze();
		Run(0.1f);
		Assert.False(pause.isPlaying);
		Assert.True(main.isPlaying);
		Assert.InRange(main.time, at, at + 0.2f);
		NoErrors();
	}

	[Fact]
	public void TheMetronomeCountsEighthsOnRealTimeThroughAFreezeAndMeasuresWrapAtEight()
	{
		GameHandler gh = InLevel.Start();
		Metronom metronom = Metronom.getInstance();
		// At tempo 600, about 20 eighths pass in each second of real time.
		metronom.ChangeTempo(600);
		gh.Freeze();
		Engine.Step(0.02f);
		// The measure (0–7) times 8, plus the eighth counter, gives one of 64 positions. Adding 64
		// before the modulo keeps the difference positive across a wrap.
		int start = metronom.measure * 8 + metronom.beatSub8Counter;
		Run(1);
		Assert.InRange((metronom.measure * 8 + metronom.beatSub8Counter - start + 64) % 64, 19, 21);
		bool wrapped = false;
		// 200 steps of 0.02 seconds cover four seconds, which is enough for the measure to pass
		// from 7 back to 0.
		for (int i = 0; i < 200; i++)
		{
			int last = metronom.measure;
			Engine.Step(0.02f);
			Assert.InRange(metronom.measure, 0, 7);
			wrapped |= last == 7 && metronom.measure == 0;
		}
		Assert.True(wrapped);
		// A tempo of 0 holds the position still.
		metronom.ChangeTempo(0);
		int held = metronom.measure * 8 + metronom.beatSub8Counter;
		Run(0.5f);
		Assert.Equal(held, metronom.measure * 8 + metronom.beatSub8Counter);
		NoErrors();
	}

	[Fact]
	public void AnInkPickupsEffectPlaysOnTheNextBeatOnceAndThenGoes()
	{
		GameHandler gh = InLevel.Start();
		Run(0.5f);
		InkPickupSound ink = (InkPickupSound)Scenes.Make("InkPickup", null, typeof(SphereCollider), typeof(InkPickupSound)).GetComponent(typeof(InkPickupSound));
		ink.pickupSoundClip = new AudioClip("inkPickup", 0.4f);
		Run(0.1f);
		// The effect object is made at Max's position, not at the pickup's.
		ink.SendMessage("OnCollisionEnter", new Collision(ink.collider, gh.max.collider, Vector3.zero));
		GameObject effect = GameObject.Find("inkpickupSoundEffect");
		Assert.Equal(gh.max.transform.position, effect.transform.position);
		Metronom metronom = Metronom.getInstance();
		Engine.Step(0.02f);
		int beat = metronom.beatSub8Counter;
		while (metronom.beatSub8Counter == beat)
		{
			Assert.False(Played(ink.pickupSoundClip));
			Engine.Step(0.02f);
		}
		Engine.Step(0.02f);
		Assert.True(Played(ink.pickupSoundClip));
		// The effect outlives its 0.4-second clip by more than 0.5 seconds and is gone 0.2 seconds
		// later.
		Run(0.5f);
		Assert.Equal(1, Plays(ink.pickupSoundClip));
		Assert.True(effect != null);
		Run(0.2f);
		Assert.True(effect == null);
		NoErrors();
	}

	[Fact]
	public void WaterSplashesSoftlyOrHardByFallSpeedAtTheBodyOnTheNextBeat()
	{
		InLevel.Start();
		Run(0.5f);
		WaterSound water = (WaterSound)Zone("Water", Vector3.zero, new Vector3(1, 1, 1), typeof(WaterSound)).GetComponent(typeof(WaterSound));
		water.softSplash = new AudioClip("soft", 0.3f);
		water.hardSplash = new AudioClip("hard", 0.3f);
		GameObject body = Scenes.Make("Crate", null, typeof(Rigidbody), typeof(BoxCollider));
		body.transform.position = new Vector3(40, 20, 0);
		// There are three fall speeds but only two splashes are expected, so one speed makes no
		// sound. The soft splash is heard at the body's position.
		float[] speeds = { -5, -30, -80 };
		foreach (float speed in speeds)
		{
			body.rigidbody.velocity = new Vector3(0, speed, 0);
			water.SendMessage("OnTriggerEnter", body.collider);
			Run(0.4f);
		}
		Assert.Equal(2, AudioSource.played.FindAll(p => p.clip == water.softSplash || p.clip == water.hardSplash).Count);
		Assert.True(AudioSource.played.Exists(p => p.clip == water.softSplash && p.position == body.transform.position));
		Assert.True(Played(water.hardSplash));
		NoErrors();
	}

	[Fact]
	public void ASpinningWheelsSoundGrowsLouderAndHigherWithItsSpinEitherWay()
	{
		InLevel.Start();
		RotatingObjectSound wheel = (RotatingObjectSound)Scenes.Make("Wheel", null, typeof(Rigidbody), typeof(RotatingObjectSound)).GetComponent(typeof(RotatingObjectSound));
		wheel.maxSpeed = 10;
		Run(0.1f);
		// At rest the sound is silent, with a pitch of 0.5.
		Assert.Equal(0, wheel.audio.volume);
		Assert.Equal(0.5f, wheel.audio.pitch);
		wheel.rigidbody.angularVelocity = new Vector3(0, 0, -2.5f);
		Run(0.1f);
		// A spin of 2.5 out of maxSpeed 10 gives volume 0.25 and pitch 1, and the negative sign
		// makes no difference.
		Assert.Equal(0.25f, wheel.audio.volume, 3);
		Assert.Equal(1, wheel.audio.pitch, 3);
		wheel.rigidbody.angularVelocity = new Vector3(0, 0, 20);
		Run(0.1f);
		// A spin of 20 is past maxSpeed, so the volume caps at 1 and the pitch at 1.5.
		Assert.Equal(1, wheel.audio.volume);
		Assert.Equal(1.5f, wheel.audio.pitch);
		NoErrors();
	}
}
