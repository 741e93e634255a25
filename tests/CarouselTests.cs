using UnityEngine;
using Xunit;
using static AnimationTests;

// Job 22: the leaderboard strip of the start panel, and its entries.
public class CarouselTests : GameTest
{
	[Fact]
	public void TheStripFollowsThePanelSizesToTheCameraAndALongDragPushesIt()
	{
		Scenes.MainCamera().transform.position = new Vector3(0, 2, -10);
		GameObject go = Scenes.Make("Leaderboard", Vector3.zero);
		go.AddComponent<Rigidbody>();
		ConfigurableJoint joint = go.AddComponent<ConfigurableJoint>();
		SpinPlayerScore strip = go.AddComponent<SpinPlayerScore>();
		Scenes.Wake(go);
		On<FullWidthSpin>().spin = strip;
		Host.Frames(130);
		// Items of 0.75 of the half width 6.667, over the aspect 4/3 / 0.563: 2.111 each, 9 of them.
		Near(19.0f, go.transform.localScale.x);
		Near(1.0556f, go.transform.localScale.y, 0.001f);
		Near(2, go.transform.position.y, 0.001f);
		Near(2, joint.connectedAnchor.y, 0.001f);

		Host.MoveMouse(new Vector3(500, 300));
		Host.Press();
		strip.InputDown(go.transform.position);
		Host.Frame();
		Host.MoveMouse(new Vector3(525, 300));
		Host.Frame();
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
		Assert.True(go.transform.position.x > 0 && joint.connectedAnchor.x == 0);

		SpinItemPlayerScore entry = On<SpinItemPlayerScore>();
		entry.nameText = On<TextMesh>(); entry.positionText = On<TextMesh>(); entry.scoreText = On<TextMesh>();
		entry.portrait = On<Renderer>().gameObject;
		Material face = new Material("Face");
		entry.SetInfo(face, "Ann", 2, "1500");
		Assert.Equal(new[] { "Ann", "2", "1500" }, new[] { entry.nameText.text, entry.positionText.text, entry.scoreText.text });
		entry.SetInfo(null, "Bob", 3, "900");
		Assert.Same(face, entry.portrait.renderer.sharedMaterial);
		Assert.Equal("Bob", entry.nameText.text);
	}
}
