/*
 * Builds small scenes of editor helper components, then either records one gizmo pass or runs the
 * engine, and checks the recorded icons, lines, spheres and snapped positions. Gizmos are drawn
 * only by calling Engine.DrawGizmos, and snapping is checked only after EditMode has marked the
 * application as the editor and not playing. The Wii test sets Application.platform before its
 * object is created and run.
 */
using UnityEngine;
using Xunit;

/// <summary>Job 33: the host is the Unity editor, which draws the gizmos and runs the edit-mode scripts.</summary>
public class EditorTests : Host
{
	/// <summary>
	/// Makes a root object at the given position and adds T to it; T keeps its defaults except for
	/// the fields a test sets.
	/// </summary>
	static T Add<T>(string name, Vector3 position) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		return (T)go.AddComponent(typeof(T));
	}

	/// <summary>
	/// Sets editor, not playing: the state in which Engine.Step is expected to move the snapping
	/// components.
	/// </summary>
	static void EditMode()
	{
		Application.isEditor = true;
		Application.isPlaying = false;
	}

	[Fact]
	public void TheEditorDrawsIconsBordersAndCollidersAndTheGridSnapSnaps()
	{
		Add<AddIcon>("icon", new Vector3(1, 2, 0)).imageName = "Checkpoint Icon.tif";
		Add<StandaloneTarget>("target", new Vector3(3, 0, 0));
		DrawBorderInEditor border = Add<DrawBorderInEditor>("border", new Vector3(10, 0, 0));
		border.drawAlways = true;
		border.rectangle = new Rect(0, 0, 4, 2);
		border.circleDiamiter = 6;
		DrawCollidersInEditor colliders = Add<DrawCollidersInEditor>("colliders", Vector3.zero);
		colliders.drawAlways = true;
		Scenes.Make("box", colliders.transform, typeof(BoxCollider));
		Scenes.Make("ball", colliders.transform, typeof(SphereCollider));
		DrawSectionsInEditor sections = Add<DrawSectionsInEditor>("sections", new Vector3(50, 0, 0));
		sections.drawAlways = true;
		Scenes.Make("floor", sections.transform, typeof(BoxCollider)).transform.position = new Vector3(50, 0, 0);
		Scenes.Make("wall", sections.transform, typeof(BoxCollider)).transform.position = new Vector3(60, 5, 0);
		AutoGridSnap snap = Add<AutoGridSnap>("snap", new Vector3(13, 7, 0));

		Engine.DrawGizmos();
		// Only the checkpoint icon has its image name set; the target component supplies its own
		// icon name.
		Assert.Equal(new string[] { "Checkpoint Icon.tif", "Target Icon.tif" }, new string[] { Gizmos.icons[0].name, Gizmos.icons[1].name });
		Assert.Equal(new Vector3(1, 2, 0), Gizmos.icons[0].center);
		Assert.Equal(12, Gizmos.lines.Count);
		// The sections outline spans its children's boxes. It starts at the floor's left edge and
		// bottom, 50 - 0.5 and 0 - 0.5, and reaches the wall's top at 5 + 0.5, with the boxes at
		// their default unit size.
		Assert.Contains(Gizmos.lines, l => l.from == new Vector3(49.5f, -0.5f, 0) && l.to == new Vector3(49.5f, 5.5f, 0));
		// The border sits at x 10 with a 4 by 2 rectangle centred on it, so half-width 2 gives x 8
		// and half-height 1 gives y 1 and -1.
		Assert.Contains(Gizmos.lines, l => l.from == new Vector3(8, 1, 0) && l.to == new Vector3(8, -1, 0));
		// The unit box under the collider drawer sits at the origin, so its edge lies at -0.5.
		Assert.Contains(Gizmos.lines, l => l.from == new Vector3(-0.5f, -0.5f, 0) && l.to == new Vector3(-0.5f, 0.5f, 0));
		// A diameter of 6 draws a sphere of radius 3, and the ball collider's default radius gives
		// 0.5.
		Assert.Equal(new float[] { 3, 0.5f }, new float[] { Gizmos.spheres[0].radius, Gizmos.spheres[1].radius });

		EditMode();
		Engine.Step();
		// In edit mode x 13 goes to 10, while y 7 is left as it is.
		Assert.Equal(new Vector3(10, 7, 0), snap.transform.position);
		NoErrors();
	}

	[Fact]
	public void GuidesDrawOnlyWhenAskedAndColliderOutlinesFollowScaleAndRotation()
	{
		// With drawAlways still false on every drawer, the first DrawGizmos must record nothing.
		Add<DrawBorderInEditor>("border", Vector3.zero).rectangle = new Rect(0, 0, 4, 2);
		DrawCollidersInEditor grid = Add<DrawCollidersInEditor>("grid", Vector3.zero);
		grid.drawGrid = true;
		// Scale 10 stretches the grid, so its first line runs from (-50, 50) to (-50, -50).
		grid.transform.localScale = new Vector3(10, 10, 1);
		DrawCollidersInEditor outline = Add<DrawCollidersInEditor>("outline", Vector3.zero);
		GameObject box = Scenes.Make("box", outline.transform, typeof(BoxCollider));
		((BoxCollider)box.GetComponent(typeof(BoxCollider))).size = new Vector3(2, 1, 1);
		box.transform.localScale = new Vector3(3, 3, 1);
		box.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
		Engine.DrawGizmos();
		Assert.Empty(Gizmos.lines);
		Assert.Empty(Gizmos.spheres);

		grid.drawAlways = outline.drawAlways = true;
		Engine.DrawGizmos();
		// Six and six grid lines come first, then four edges of the box outline, which therefore
		// starts at index 12.
		Assert.Equal(6 + 6 + 4, Gizmos.lines.Count);
		Assert.Equal(new Vector3(-50, 50, 0), Gizmos.lines[0].from);
		Assert.Equal(new Vector3(-50, -50, 0), Gizmos.lines[0].to);
		// The 2 by 1 box is scaled by 3 to 6 by 3. The 90 degree turn about z lays it 3 wide and 6
		// tall, so one corner lies at x 1.5, y -3.
		Assert.Equal(1.5f, Gizmos.lines[12].from.x, 3);
		Assert.Equal(-3, Gizmos.lines[12].from.y, 3);
		NoErrors();
	}

	[Fact]
	public void CollidersOnARootObjectDrawWithItsOwnScale()
	{
		DrawCollidersInEditor root = Add<DrawCollidersInEditor>("root", Vector3.zero);
		root.drawAlways = true;
		root.transform.localScale = new Vector3(2, 2, 1);
		root.gameObject.AddComponent(typeof(SphereCollider));
		root.gameObject.AddComponent(typeof(CapsuleCollider));
		Engine.DrawGizmos();
		// Scale 2 doubles the default radius of 0.5 for both the sphere and the capsule.
		Assert.Equal(new float[] { 1, 1 }, new float[] { Gizmos.spheres[0].radius, Gizmos.spheres[1].radius });
		NoErrors();
	}

	[Fact]
	public void TheGridSnapRoundsUpToTheNextLineAndLeavesPlayModeAlone()
	{
		// Only isEditor is set here, and EditMode is not yet called, so Run must leave x 18
		// unchanged.
		AutoGridSnap snap = Add<AutoGridSnap>("snap", new Vector3(18, 7, 0));
		Application.isEditor = true;
		Run(0.1f);
		Assert.Equal(new Vector3(18, 7, 0), snap.transform.position);

		EditMode();
		Engine.Step();
		// In edit mode x 18 goes to 20, and a second step keeps it there.
		Assert.Equal(new Vector3(20, 7, 0), snap.transform.position);
		Engine.Step();
		Assert.Equal(new Vector3(20, 7, 0), snap.transform.position);
		NoErrors();
	}

	[Fact]
	public void SnapToGridScriptRoundsToTheNearestTenInTheEditorOnly()
	{
		SnapToGridScript snap = Add<SnapToGridScript>("snap", new Vector3(14, 16, -4));
		Run(0.1f);
		Assert.Equal(new Vector3(14, 16, -4), snap.transform.position);

		EditMode();
		Engine.Step();
		// Each axis goes to the nearest ten: 14 to 10, 16 to 20 and -4 to 0.
		Assert.Equal(new Vector3(10, 20, 0), snap.transform.position);
		NoErrors();
	}
}

/// <summary>Job 34: the Wii test object lives only on the Wii player.</summary>
public class WiiPlayerTests : Host
{
	[Theory]
	[InlineData(RuntimePlatform.WindowsPlayer, false)]
	[InlineData(RuntimePlatform.WiiPlayer, true)]
	public void WiiTesterSwitchesItselfOffOutsideTheWiiPlayer(RuntimePlatform platform, bool on)
	{
		Application.platform = platform;
		GameObject wii = new GameObject("WiiTester", typeof(WiiTester));
		Run(0.1f);
		// Off the Wii player both the object and its component end up switched off; on it both
		// stay on.
		Assert.Equal(on, wii.active);
		Assert.Equal(on, ((WiiTester)wii.GetComponent(typeof(WiiTester))).enabled);
		NoErrors();
	}
}
