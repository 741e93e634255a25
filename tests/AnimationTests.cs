using UnityEngine;
using Xunit;

// Job 20: fades, audio fades, animations over time, CustomTime.
public class AnimationTests : GameTest
{
	// An active object at `pos` holding T (Awake has run; Start waits for the next frame).
	internal static T On<T>(Vector3 pos = default, Vector3? scale = null) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.transform.position = pos;
		go.transform.localScale = scale ?? Vector3.one;
		return go.AddComponent<T>();
	}

	internal static void Near(float expected, float actual, float within = 0.02f) { Assert.InRange(actual, expected - within, expected + within); }

	[Fact]
	public void FadesReachTheirGoalSwitchTheirColliderAndTheAudioFades()
	{
		On<CustomTime>();
		GameObject on = (GameObject)Object.Instantiate(Resources.Load("FadeScreenOn"));
		FadeScreen off = ((GameObject)Object.Instantiate(Resources.Load("FadeScreenOff"))).GetComponent<FadeScreen>();
		FadeAudio music = On<FadeAudio>();
		AudioSource source = music.gameObject.AddComponent<AudioSource>();
		source.volume = 0;
		music.fadeIn = true; music.speedIn = 0.5f; music.speedOff = 1;
		Host.Frames(30);
		Near(0.5f, on.renderer.material.color.a);
		Near(0.5f, off.renderer.material.color.a);
		Host.Frames(100);
		Assert.True(on == null);
		Assert.True(off.isFinished() && off.collider.enabled);
		Near(1, off.renderer.material.color.a, 0);
		Near(1, source.volume);
		off.SetAlphaGoal(0);
		music.SetFadeOut();
		Host.Frames(70);
		Assert.True(off.isFinished() && !off.collider.enabled && off);
		Assert.True(source.volume <= 0);
	}

	[Fact]
	public void EachAnimationChangesItsObjectOverTime()
	{
		Shake shake = On<Shake>(default, new Vector3(2, 1, 1));
		shake.ShakeEnable = true;
		Oscillate osc = On<Oscillate>(new Vector3(0, 1, 0));
		osc.dir = Vector3.up; osc.time = 2;
		RotateCycle rot = On<RotateCycle>();
		rot.vector = Vector3.forward; rot.angle = 90; rot.time = 0.5f;
		ScaleAppearing grow = On<ScaleAppearing>(default, Vector3.one * 2);
		grow.TimeToWait = 0.5f;
		ScaleAppearAndDisappear pop = On<ScaleAppearAndDisappear>();
		pop.WaitTimeBeforeDisappear = 0.5f;
		BlinkMaterial blink = On<BlinkMaterial>();
		blink.gameObject.AddComponent<Renderer>(); blink.speed = 2;
		MatAppearAndDisappear glow = On<MatAppearAndDisappear>();
		glow.mat = new Material("Glow"); glow.TimeVisible = 0.5f;
		MatOffsetAnim scroll = On<MatOffsetAnim>();
		scroll.material = new Material("Scroll");
		LightStrobe strobe = On<LightStrobe>();
		strobe.gameObject.AddComponent<Light>(); strobe.Intensity_Min = 1;
		WaitBeforeAnim wait = On<WaitBeforeAnim>();
		wait.gameObject.AddComponent<Animation>(); wait.waitTime = 0.5f;
		GameObject timed = On<AutoDestroy>().gameObject;
		timed.GetComponent<AutoDestroy>().TimeBeforeDestroy = 0.5f;
		GameObject sparks = On<ParticleSystem>().gameObject;
		sparks.particleSystem.duration = 0.5f;
		sparks.AddComponent<AutoRemoveParticles>();

		Host.Frame();
		Assert.Equal(new Vector3(2.1f, 1.05f, 1), shake.transform.localScale);
		Host.Frames(17);
		Assert.False(wait.animation.isPlaying);
		Assert.True(timed && sparks);
		Near(0.6f, blink.renderer.material.color.a);
		Near(0.3f, glow.mat.color.a);
		Near(0.2f, scroll.material.mainTextureOffset.x);
		Assert.InRange(strobe.light.intensity, 1, 3);
		float flicker = strobe.light.intensity;
		Host.Frames(18);
		Assert.NotEqual(flicker, strobe.light.intensity);
		Assert.True(wait.animation.isPlaying && !timed && !sparks);
		Near(0, rot.transform.eulerAngles.z - 90, 0.01f);
		Near(0.1f, grow.transform.localScale.x);
		Near(0.83f, blink.renderer.material.color.a, 0.05f);
		Host.Frames(25);
		Near(-1, osc.transform.position.y - 1);
		Near(1, glow.mat.color.a, 0);
		Near(1, pop.transform.localScale.y);
		Host.Frames(100);
		Near(2, grow.transform.localScale.z, 0);
		Assert.Equal(Vector3.zero, pop.transform.localScale);
		Near(0, glow.mat.color.a, 0);
		shake.SetShakeEnable(false);
		Host.Frame();
		Assert.Equal(new Vector3(2, 1, 1), shake.transform.localScale);
	}

	[Fact]
	public void TextureFramesStepOnceAFrameAlongTheFirstRow()
	{
		CustomTextureAnim anim = On<CustomTextureAnim>();
		anim.mat = new Material("Frames");
		anim.nbWidthFrames = 4; anim.nbHeightFrames = 2;
		Host.Frames(3, 0.1f);
		Assert.Equal(new Vector2(0.25f, 0.5f), anim.mat.mainTextureScale);
		Near(0.75f, anim.mat.mainTextureOffset.x, 0.001f);
		Host.Frame(0.5f);
		Host.Frame(0.1f);
		Assert.Equal(new Vector2(0.25f, 0), anim.mat.mainTextureOffset);
	}

	[Fact]
	public void CustomTimeKeepsFadesGoingWhileTimeIsStopped()
	{
		CustomTime clock = On<CustomTime>();
		FadeScreen fade = ((GameObject)Object.Instantiate(Resources.Load("FadeScreenOff"))).GetComponent<FadeScreen>();
		GameObject timed = On<AutoDestroy>().gameObject;
		Time.timeScale = 0;
		Host.Frames(30);
		Near(0.5f, fade.renderer.material.color.a);
		Assert.True(timed);
		Object.Destroy(clock);
		Host.Frame();
		float alpha = fade.renderer.material.color.a;
		Host.Frames(30);
		Assert.Equal(alpha, fade.renderer.material.color.a);
	}
}
