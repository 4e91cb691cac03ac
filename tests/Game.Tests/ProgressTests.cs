using UnityEngine;
using Xunit;

public class ProgressTests : Host
{
	[Fact]
	public void Explore()
	{
		GameHandler gh = InLevel.Start();
		Score score = gh.score;
		GameObject p1 = GameObject.Find("Pickup1");
		InLevel.Touch("Pickup1");
		Run(0.1f);
		System.Console.Error.WriteLine("hud " + score.hud.text + " light " + score.hud.lightInBulp + " p1 active " + p1.active + " sparks " + score.hud.pickupHolder.particleEmitter.particleCount);
		InLevel.Touch("Secret1");
		Run(0.5f);
		GameObject fb = GameObject.Find("SecretFeedback(Clone)");
		System.Console.Error.WriteLine("secrets " + score.secrets + " fb " + (fb != null) + " names " + score.secretsNameArr.Count);
		gh.max.SendMessage("OnDeath");
		for (int i = 0; i < 20; i++) { Run(0.5f); System.Console.Error.WriteLine(i + " max " + gh.max.transform.position + " score " + score.score + " hud " + score.hud.text + " p1 " + p1.active + " state " + gh.maxScript.state.state + " ts " + Time.timeScale + " lock " + gh.lockControls); }
		foreach (System.Exception e in Engine.exceptions) System.Console.Error.WriteLine(e);
	}
}
