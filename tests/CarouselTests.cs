/*
 * Builds the leaderboard strip by hand with a box collider, rigidbody and joint, wakes it so it
 * fills with entries cloned from a held prefab, and feeds it taps and mouse drags through Host and
 * Scenes. The selection test reads the entries' selected flags, the layout test reads the strip's
 * scale, position, joint anchor and velocity, and the last part checks SpinItemPlayerScore.SetInfo
 * on its own.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static AnimationTests;

// The leaderboard strip of the start panel, and its entries.
public class CarouselTests : GameTest
{
	// The strip with a collider, its physics, and the prefab of its entries kept out of play.
	static SpinPlayerScore Strip(Vector3 position)
	{
		GameObject go = Scenes.Make("Leaderboard", position);
		go.AddComponent<BoxCollider>();
		go.AddComponent<Rigidbody>();
		go.AddComponent<ConfigurableJoint>();
		SpinPlayerScore strip = go.AddComponent<SpinPlayerScore>();
		GameObject holder = Scenes.Make("Prefabs", Vector3.zero);
		// The prefab sits under a separate holder, so only clones parented to the strip pass the
		// entry filter used later.
		strip.spinItemPlayerScore = Scenes.Wake(Scenes.Make("SpinItemPlayerScore", Vector3.zero, holder.transform));
		strip.spinItemPlayerScore.AddComponent<SpinItemPlayerScore>();
		Scenes.Wake(go);
		return strip;
	}

	[Fact]
	public void ATapOnTheStripSelectsTheEntryUnderItAndASecondTapUnselectsIt()
	{
		MapAndStartLevelTests.Map(1);
		SpinPlayerScore strip = Strip(new Vector3(0, -3, 0));
		Host.Frame();
		Assert.True(HorizSpin.IsShowing());
		HorizSpinItem[] entries = Host.FindAll<SpinItemPlayerScore>().Where(e => e.transform.parent == strip.transform).ToArray();
		// Nine entries fill the strip.
		Assert.Equal(9, entries.Length);
		// GetPosX(2) is the x of the third entry; a tap there selects that entry alone, and a
		// second tap at the same spot clears every selection.
		Vector3 third = new Vector3(strip.GetPosX(2), -3, 0);
		Scenes.Click(third);
		Assert.Equal(new[] { false, false, true }, entries.Take(3).Select(e => e.IsSelected()));
		Scenes.Click(third);
		Assert.All(entries, e => Assert.False(e.IsSelected()));
	}

	[Fact]
	public void TheStripFollowsThePanelSizesToTheCameraAndALongDragPushesIt()
	{
		Scenes.MainCamera().transform.position = new Vector3(0, 2, -10);
		SpinPlayerScore strip = Strip(Vector3.zero);
		GameObject go = strip.gameObject;
		ConfigurableJoint joint = go.GetComponent<ConfigurableJoint>();
		On<FullWidthSpin>().spin = strip;
		Host.Frames(130);
		// Items of 0.75 of the half width 6.667, over the aspect 4/3 / 0.563: 2.111 each, 9 of them.
		Near(19.0f, go.transform.localScale.x);
		// The height is half an item width, 2.111 / 2, and both the strip and its joint anchor
		// follow the camera's y of 2.
		Near(1.0556f, go.transform.localScale.y, 0.001f);
		Near(2, go.transform.position.y, 0.001f);
		Near(2, joint.connectedAnchor.y, 0.001f);

		Host.MoveMouse(new Vector3(500, 300));
		Host.Press();
		// The press is also passed straight to InputDown at the strip's own position.
		strip.InputDown(go.transform.position);
		Host.Frame();
		Host.MoveMouse(new Vector3(525, 300));
		Host.Frame();
		// 25 pixels from the press is not yet a drag and leaves the body still; 40 pixels is a
		// drag, and at 60 pixels the strip has a rightward velocity.
		Assert.False(HorizSpin.IsDragging());
		Assert.Equal(Vector3.zero, strip.rigidbody.velocity);
		Host.MoveMouse(new Vector3(540, 300));
		Host.Frame();
		Assert.True(HorizSpin.IsDragging());
		Host.MoveMouse(new Vector3(560, 300));
		Host.Frame();
		Assert.True(strip.rigidbody.velocity.x > 0);
		Host.Release();
		Host.Frames(5);
		Assert.False(HorizSpin.IsDragging());
		// After release the strip keeps a positive x while the joint's connected anchor stays at x
		// 0.
		Assert.True(go.transform.position.x > 0 && joint.connectedAnchor.x == 0);

		SpinItemPlayerScore entry = On<SpinItemPlayerScore>();
		entry.nameText = On<TextMesh>(); entry.positionText = On<TextMesh>(); entry.scoreText = On<TextMesh>();
		entry.portrait = On<Renderer>().gameObject;
		Material face = new Material("Face");
		// SetInfo writes the name, the position as text and the score to the three text meshes.
		entry.SetInfo(face, "Ann", 2, "1500");
		Assert.Equal(new[] { "Ann", "2", "1500" }, new[] { entry.nameText.text, entry.positionText.text, entry.scoreText.text });
		// A null portrait keeps the material set before, while the texts still update.
		entry.SetInfo(null, "Bob", 3, "900");
		Assert.Same(face, entry.portrait.renderer.sharedMaterial);
		Assert.Equal("Bob", entry.nameText.text);
	}
}
