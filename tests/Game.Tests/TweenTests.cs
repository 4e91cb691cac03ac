using UnityEngine;
using Xunit;

public class TweenTests : Host
{
	[Fact]
	public void PositionTweenMovesItsObjectThroughTheFrameLoop()
	{
		GameObject box = new GameObject("box");
		PositionTween tween = (PositionTween)box.AddComponent(typeof(PositionTween));
		tween.targetPos = new Vector3(10, 0, 0);
		tween.duration = 1;
		tween.tween = PositionTween.TweenMethod.LINEAR;
		Run(0.1f);
		float early = box.transform.position.x;
		Run(2);
		Assert.InRange(early, 0.01f, 5);
		Assert.InRange(box.transform.position.x, 8, 10);
		Assert.False(tween.isPlaying);
		NoErrors();
	}
}
