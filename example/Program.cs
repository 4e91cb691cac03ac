using System;
using UnityEngine;

/// <summary>
/// Does the host's part: registers the scenes, loads the start-up scene and steps frames, giving
/// a short fixed sequence of input. The game's log goes to the console as it is written, with one
/// line of state a second.
/// </summary>
public static class Program
{
	const float FRAME = 0.02f;
	static float nextReport;

	public static void Main()
	{
		Scenes.Register();
		Application.LoadLevel(0);
		Wait(0.1f);
		Find<StartDemo>().PlayDemoWindowed(); // the start-up scene's start button
		Wait(1.5f);

		MenuContent menu = Find<MenuContent>();
		if (menu.langSelector.showing)
			Click(menu.langSelector.glows[0], 0.5f); // English
		Click(menu.labelsBtns[2], 2); // profiles
		Profiles profiles = (Profiles)menu.profiles.GetComponent(typeof(Profiles));
		Click(profiles.saveSlotIcons[0], 2); // the first save slot
		Wait(2);
		Click(menu.labelsBtns[0], 2); // start game: the world chooser
		Click(menu.labelsBtns[0], 1); // the first level, after the intro on a new slot
		if (Application.loadedLevelName == "Intro")
			Press("Pause"); // skips the intro
		Wait(1.5f);

		Press("Pause"); // ends the wait on the white screen
		Wait(0.5f);
		Input.SetAxis("Horizontal", 1); // runs right
		Wait(1);
		Press("Jump");
		Input.SetAxis("Horizontal", 0);
		Wait(1);
		Input.mousePosition = new Vector3(500, 400, 0); // draws a stroke
		Input.SetMouseButton(0, true);
		for (int i = 1; i <= 5; i++)
		{
			Wait(FRAME);
			Input.mousePosition += new Vector3(20, 0, 0);
		}
		Input.SetMouseButton(0, false);
		Wait(1);
		Touch("Pickup1"); // the physics engine's contacts, given by the host
		Wait(1);
		Press("Pause");
		Wait(1);
		Press("Pause");
		Wait(1);
		Touch("EndZone");
		Wait(8);
		EndLevelFeedback end = Find<EndLevelFeedback>();
		Console.WriteLine("Level done: time " + end.timeScore.text + ", pickups " + end.pickupsScore.text + ", secrets " + end.secretsScore.text);
	}

	static T Find<T>() where T : UnityEngine.Object
	{
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}

	static void Click(Component c, float wait)
	{
		c.SendMessage("OnMouseOver", null, SendMessageOptions.DontRequireReceiver);
		c.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
		Wait(wait);
	}

	static void Press(string button)
	{
		Input.SetButton(button, true);
		Wait(FRAME);
		Input.SetButton(button, false);
		Wait(FRAME);
	}

	static void Touch(string trigger)
	{
		GameObject.Find(trigger).SendMessage("OnTriggerEnter", GameHandler.instance.max.collider);
	}

	/// <summary>Steps frames for the given real seconds, printing the state once a second.</summary>
	static void Wait(float seconds)
	{
		for (float t = 0; t < seconds - FRAME / 2; t += FRAME)
		{
			Engine.Step(FRAME);
			if (Time.realtimeSinceStartup >= nextReport)
			{
				nextReport += 1;
				Report();
			}
		}
	}

	static void Report()
	{
		string state = "[" + Time.realtimeSinceStartup.ToString("0.0") + " s] scene " + Application.loadedLevelName;
		GameHandler gh = GameHandler.instance;
		if (gh != null && gh.max != null)
			state += ", Max at " + gh.max.transform.position + " moving " + gh.max.rigidbody.velocity + " (" + gh.maxScript.state.subState + "), ink " + gh.penScript.inkUsed.ToString("0.0") + "/" + gh.penScript.inkCapacity + ", pickups " + gh.score.score;
		Console.WriteLine(state);
	}
}
