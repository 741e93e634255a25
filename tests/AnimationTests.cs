/*
 * Builds one object per script under test through On, runs the shared Host clock for counts of
 * frames, and compares the animated values with Near, so each assertion holds only at the frame
 * count reached before it. The fade test stops time with Time.timeScale and sets it back to 1
 * before its last check, which separates what runs on CustomTime's real clock from what waits on
 * scaled time.
 */
using UnityEngine;
using Xunit;

// Fades, audio fades, animations over time, CustomTime.
public class AnimationTests : GameTest
{
	// An active object holding T: Awake has run, Start waits for the next frame.
	internal static T On<T>(Vector3 pos = default, float scale = 1) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		// Position and scale are set before AddComponent so the new component's Awake already sees
		// them; scale multiplies all three axes, so 2 gives (2, 2, 2).
		go.transform.position = pos;
		go.transform.localScale = Vector3.one * scale;
		return go.AddComponent<T>();
	}

	/// <summary>
	/// The range is inclusive: Near(0.5f, a) passes for 0.48 to 0.52, and within 0 demands the
	/// exact value.
	/// </summary>
	internal static void Near(float expected, float actual, float within = 0.02f) { Assert.InRange(actual, expected - within, expected + within); }

	/// <summary>
	/// Instantiates the named prefab from Resources and returns the FadeScreen on the copy.
	/// </summary>
	static FadeScreen Fade(string name) { return ((GameObject)Object.Instantiate(Resources.Load(name))).GetComponent<FadeScreen>(); }

	[Fact]
	public void FadesReachTheirGoalSwitchTheirColliderAndRunOnCustomTime()
	{
		On<CustomTime>();
		FadeScreen on = Fade("FadeScreenOn"), off = Fade("FadeScreenOff");
		FadeAudio music = On<FadeAudio>();
		AudioSource source = music.gameObject.AddComponent<AudioSource>();
		// The source starts silent, so a volume of 1 later shows that the fade-in ran.
		source.volume = 0;
		music.fadeIn = true; music.speedIn = 0.5f; music.speedOff = 1;
		Host.Frames(30);
		// Both screens stand at half alpha after 30 frames; after 100 more the "on" screen has
		// destroyed itself while "off" sits at full alpha with its collider enabled.
		Near(0.5f, on.renderer.material.color.a);
		Near(0.5f, off.renderer.material.color.a);
		Host.Frames(100);
		// !on uses Unity's object test, which is true once the object has been destroyed.
		Assert.True(!on && off.isFinished() && off.collider.enabled);
		Near(1, off.renderer.material.color.a, 0);
		Near(1, source.volume);
		// With time stopped, the screen fades on CustomTime's real clock; the audio waits.
		Time.timeScale = 0;
		// Under a zero time scale, fading "off" back to 0 still finishes within 70 frames and
		// disables its collider, while the music's fade-out leaves the volume at 1 until time runs
		// again.
		off.SetAlphaGoal(0);
		music.SetFadeOut();
		Host.Frames(70);
		Assert.True(off && off.isFinished() && !off.collider.enabled);
		Near(1, source.volume);
		Time.timeScale = 1;
		Host.Frames(70);
		Assert.True(source.volume <= 0);
	}

	[Fact]
	public void EachAnimationChangesItsObjectOverTime()
	{
		Shake shake = On<Shake>(default, 2);
		shake.ShakeEnable = true;
		Oscillate osc = On<Oscillate>(Vector3.up);
		osc.dir = Vector3.up; osc.time = 2;
		RotateCycle rot = On<RotateCycle>();
		rot.vector = Vector3.forward; rot.angle = 90; rot.time = 0.5f;
		ScaleAppearing grow = On<ScaleAppearing>(default, 2);
		grow.TimeToWait = 0.5f;
		ScaleAppearAndDisappear pop = On<ScaleAppearAndDisappear>();
		pop.WaitTimeBeforeDisappear = 0.5f;
		BlinkMaterial blink = On<BlinkMaterial>();
		blink.gameObject.AddComponent<Renderer>(); blink.speed = 2;
		MatAppearAndDisappear glow = On<MatAppearAndDisappear>();
		glow.mat = new Material("Glow"); glow.TimeVisible = 0.5f;
		CustomTextureAnim frames = On<CustomTextureAnim>();
		frames.mat = new Material("Frames"); frames.nbWidthFrames = 4; frames.frameTime = 0.25f;
		MatOffsetAnim scroll = On<MatOffsetAnim>();
		scroll.material = new Material("Scroll");
		LightStrobe strobe = On<LightStrobe>();
		strobe.gameObject.AddComponent<Light>(); strobe.Intensity_Min = 1;
		WaitBeforeAnim wait = On<WaitBeforeAnim>();
		wait.gameObject.AddComponent<Animation>(); wait.waitTime = 0.5f;
		AutoDestroy timed = On<AutoDestroy>();
		timed.TimeBeforeDestroy = 0.5f;
		ParticleSystem sparks = On<ParticleSystem>();
		sparks.duration = 0.5f;
		sparks.gameObject.AddComponent<AutoRemoveParticles>();

		Host.Frame();
		// One frame of shaking adds 0.1 to the x and y of the base scale of 2 and leaves z alone.
		Assert.Equal(new Vector3(2.1f, 2.1f, 2), shake.transform.localScale);
		Host.Frames(17);
		// After 18 frames the half-second waits have not run out; after 18 more they all have, so
		// the animation plays and both timed objects are gone.
		Assert.True(!wait.animation.isPlaying && timed && sparks);
		Near(0.6f, blink.renderer.material.color.a);
		Near(0.3f, glow.mat.color.a);
		Near(0.2f, scroll.material.mainTextureOffset.x);
		// With 4 frames across and a frame time of 0.25, the offset has moved by one frame, a
		// quarter of the texture.
		Assert.Equal(new Vector2(0.25f, 0), frames.mat.mainTextureOffset);
		// The strobe's intensity stays within 1 to 3 and changes between the two checks.
		Assert.InRange(strobe.light.intensity, 1, 3);
		float flicker = strobe.light.intensity;
		Host.Frames(18);
		Assert.NotEqual(flicker, strobe.light.intensity);
		Assert.True(wait.animation.isPlaying && !timed && !sparks);
		// The 90-degree turn about z over a time of 0.5 is complete by now.
		Near(90, rot.transform.eulerAngles.z, 0.01f);
		Near(0.1f, grow.transform.localScale.x);
		Near(0.83f, blink.renderer.material.color.a, 0.05f);
		Host.Frames(25);
		// osc started at y 1 and is back at 0 after 60 frames in all.
		Near(0, osc.transform.position.y);
		Near(1, glow.mat.color.a, 0);
		Near(1, pop.transform.localScale.y);
		Host.Frames(100);
		// grow ends exactly at the scale of 2 given by On, and pop shrinks to zero.
		Near(2, grow.transform.localScale.z, 0);
		Assert.Equal(Vector3.zero, pop.transform.localScale);
		Near(0, glow.mat.color.a, 0);
		shake.SetShakeEnable(false);
		Host.Frame();
		// Switching the shake off puts the scale back to its base.
		Assert.Equal(Vector3.one * 2, shake.transform.localScale);
	}
}
