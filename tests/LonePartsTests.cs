/*
 * Each script is placed on a fresh object after EngineHost.Reset and driven on the simulated
 * clock. The scripts are a wind with its arrow, a camera clamped between limits, a fading points
 * popup, a sprite-sheet animation, a curve plot, a bar drawer and a colour setter.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The parts no script calls, each built alone and run through its own public call.</summary>
public class LonePartsTests
{
	/// <summary>
	/// The listed component types are added first, in order, so the script under test finds them
	/// when it is added last. The object takes the script's type name.
	/// </summary>
	static T Make<T>(params System.Type[] with) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		foreach (System.Type type in with) go.AddComponent(type);
		return go.AddComponent<T>();
	}

	[Fact]
	public void WindChangesEveryTurbulenceTimeWithinItsStrengthAndTheArrowShowsItUntilEnd()
	{
		EngineHost.Reset(3);
		Wind wind = Make<Wind>();
		ArrowRotation arrow = new GameObject("Arrow").AddComponent<ArrowRotation>();
		arrow.transform.parent = wind.transform;
		wind.SetTurbulenceTime(3);
		wind.SetStrenght(1.5f);
		wind.SetMaxStrenght(2);
		EngineHost.Step();
		wind.StartMission();
		Vector3 last = Vector3.zero;
		// Each 3-second turn gives a new horizontal force no longer than the strength 1.5, which
		// holds for the whole turn. The arrow points against the force and is stretched along z to
		// 1 + magnitude / 2 (the max strength), e.g. 1.5 for a force of 1.
		for (int turn = 0; turn < 3; turn++)
		{
			Vector3 force = wind.GetWindForce();
			Assert.NotEqual(last, force);
			Assert.Equal(0, force.y);
			Assert.InRange(force.magnitude, 0, 1.5f);
			EngineHost.Run(2.9f);
			Assert.Equal(force, wind.GetWindForce());
			Assert.Equal(1 + force.magnitude / 2, arrow.transform.localScale.z, 2);
			Assert.True(Vector3.Distance(-force.normalized, arrow.transform.forward) < 1e-3f);
			EngineHost.Run(0.1f);
			last = force;
		}
		// After End the force is frozen: 7 more seconds, longer than two turns, leave it
		// unchanged.
		wind.End();
		last = wind.GetWindForce();
		EngineHost.Run(7);
		Assert.Equal(last, wind.GetWindForce());
	}

	[Fact]
	public void FollowCamReachesItsRightLimitEasesTowardATargetWithinTheLimitsAndHoldsAtItsLeftLimit()
	{
		EngineHost.Reset(1);
		FollowCam cam = Make<FollowCam>();
		cam.camLimitLeft = -10;
		cam.camLimitRight = 10;
		Transform target = cam.target = new GameObject("Target").transform;
		target.position = new Vector3(30, 0, 0);
		// A target at 30, beyond the right limit 10, pins the camera at exactly 10.
		EngineHost.Run(2);
		Assert.Equal(10, cam.transform.position.x);

		target.position = new Vector3(5, 0, 0);
		EngineHost.Run(0.2f);
		// A target at 5, inside the limits, is approached gradually: between 5.5 and 9.9 after 0.2
		// s, and within 0.01 of it after 3 s more.
		Assert.InRange(cam.transform.position.x, 5.5f, 9.9f);
		EngineHost.Run(3);
		Assert.Equal(5, cam.transform.position.x, 2);

		target.position = new Vector3(-30, 0, 0);
		EngineHost.Run(2);
		Assert.Equal(-10, cam.transform.position.x);
	}

	[Fact]
	public void PointPopupShowsThePointsFadingInThenHidesAfterItsTimeOrWhenTold()
	{
		EngineHost.Reset(1);
		PointPopup popup = Make<PointPopup>(typeof(MeshRenderer), typeof(TextMesh));
		TextMesh text = popup.GetComponent<TextMesh>();
		Material material = popup.renderer.material;
		Assert.Equal("", text.text);
		EngineHost.Step();
		popup.ShowPoints(250.4f);
		// 250.4 points show as +250 without a fraction, and the popup starts fully transparent.
		Assert.Equal("+250", text.text);
		Assert.Equal(0, material.color.a);
		EngineHost.Run(0.2f);
		// Alpha has reached 0.6 after 0.2 s and is back to 0 by 1.1 s, when the popup has hidden
		// after its time.
		Assert.Equal(0.6f, material.color.a, 3);
		EngineHost.Run(0.9f);
		Assert.Equal(0, material.color.a);

		popup.ShowPoints(100);
		EngineHost.Step();
		Assert.True(material.color.a > 0);
		// HidePoints clears the popup on the next frame, before its time is up.
		popup.HidePoints();
		EngineHost.Step();
		Assert.Equal(0, material.color.a);
	}

	[Fact]
	public void CharAnimStepsTheCellsOfItsRowAndSaysWhenANonLoopingOneEnds()
	{
		EngineHost.Reset(1);
		CharAnimController anim = Make<CharAnimController>(typeof(MeshRenderer));
		Material material = anim.renderer.material;
		EngineHost.Step();
		anim.ChangeAnimation(2, 1, 3, false);
		var cells = new List<Vector2>();
		bool going = true;
		while (going && cells.Count < 20)
		{
			EngineHost.Step();
			going = anim.ControlledUpdate();
			if (!cells.Contains(material.mainTextureOffset)) cells.Add(material.mainTextureOffset);
		}
		// Rows count from the top of a 4 by 4 sheet, so offset y is 1 - (row + 1) * 0.25: row 2
		// gives 0.25. Cells 1 to 3 give x 0.25, 0.5 and 0.75. The loop stops when the non-looping
		// run returns false after its last cell, and it is capped at 20 frames.
		Assert.Equal(new[] { new Vector2(0.25f, 0.25f), new Vector2(0.5f, 0.25f), new Vector2(0.75f, 0.25f) }, cells);
		Assert.Equal(new Vector2(0.25f, 0.25f), material.mainTextureScale);

		anim.ChangeAnimation(0, 0, 2, true);
		for (int i = 0; i < 32; i++)
		{
			EngineHost.Step();
			Assert.True(anim.ControlledUpdate());
		}
		// A looping run never returns false, and after 32 frames it is on cell 0 of row 0, offset
		// (0, 0.75).
		Assert.Equal(new Vector2(0, 0.75f), material.mainTextureOffset);
	}

	[Fact]
	public void DebugFuncsPlotsItsCurveOneLineAFrameAndRestartsAfterDrawTime()
	{
		EngineHost.Reset(1);
		DebugFuncs plot = Make<DebugFuncs>();
		plot.difficultyCurve = LeanTweenType.easeInQuad;
		Assert.Equal(25, plot.getDiffLevel(0, 100, 0.5f), 3);
		EngineHost.Run(1);
		// The plot draws one line a frame, 50 over this one-second run. Each line rises from (x,
		// 0) to the easeInQuad value 100 * (x / 100)^2; x 50 gives 25, as getDiffLevel shows
		// above.
		Assert.Equal(50, EngineHost.drawnLines.Count);
		foreach (Vector3[] line in EngineHost.drawnLines)
		{
			Assert.Equal(new Vector3(line[1].x, 0, 0), line[0]);
			Assert.Equal(100 * Mathf.Pow(Mathf.Clamp01(line[1].x / 100), 2), line[1].y, 2);
		}
		EngineHost.Run(1.1f);
		// After the plot restarts, only the few lines drawn since the restart remain.
		Assert.InRange(EngineHost.drawnLines.Count, 1, 10);
	}

	[Fact]
	public void DrawerDrawsTheAxisAMarkerAndABarForEachEarlierInput()
	{
		EngineHost.Reset(1);
		Drawer drawer = new Drawer { min = 10, max = 20 };
		drawer.Draw(0.5f, Color.red);
		drawer.Draw(2, Color.red);
		EngineHost.drawnLines.Clear();
		drawer.Draw(0.25f, Color.red, 1);
		Vector3[][] lines = EngineHost.drawnLines.ToArray();
		// The third call draws four lines: the axis, then a marker at x 0.3 from min to max at z
		// 1, then a bar for each earlier input at z 0. Input 0.5 rises to 10 + 0.5 * 10 = 15 at x
		// 0.1, and input 2 would reach 30 but is clamped to max 20 at x 0.2.
		Assert.Equal(4, lines.Length);
		Assert.Equal(new[] { new Vector3(0.3f, 10, 1), new Vector3(0.3f, 20, 1) }, lines[1]);
		Assert.Equal(new[] { new Vector3(0.1f, 10, 0), new Vector3(0.1f, 15, 0) }, lines[2]);
		Assert.Equal(new[] { new Vector3(0.2f, 10, 0), new Vector3(0.2f, 20, 0) }, lines[3]);
	}

	[Fact]
	public void ImgControllerSetsItsMaterialColor()
	{
		EngineHost.Reset(1);
		ImgController img = Make<ImgController>(typeof(MeshRenderer));
		img.changeMaterialColor(Color.red);
		Assert.Equal(Color.red, img.renderer.material.color);
	}
}
