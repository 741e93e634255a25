/*
 * Puts GUI textures at fractions of the screen width and clicks them with a mouse press and
 * release, each followed by a frame. A click on a texture makes its resource, a click between
 * textures does nothing, repeated clicks on the scene loader start one fade, and only the
 * undestroyable object survives the load.
 */
using UnityEngine;
using Xunit;

// GUI textures that load a scene or make a resource, the undestroyable object, WiiOnly.
public class ClickHelperTests : GameTest
{
	// A GUI texture a fifth of the screen wide at (x, 0.5) of the screen.
	static T Gui<T>(float x) where T : MonoBehaviour
	{
		GameObject go = Scenes.Make(typeof(T).Name, new Vector3(x, 0.5f, 0));
		go.transform.localScale = new Vector3(0.2f, 0.2f, 1);
		go.AddComponent<GUITexture>();
		T script = go.AddComponent<T>();
		Scenes.Wake(go);
		return script;
	}

	static void Click(float x)
	{
		// x is a fraction of the screen width; the click lands at half height.
		Host.MoveMouse(new Vector3(x * Screen.width, Screen.height / 2));
		Host.Press();
		Host.Frame();
		Host.Release();
		Host.Frame();
	}

	[Fact]
	public void AClickMakesAResourceOrLoadsASceneOnceAfterTheFade()
	{
		Scenes.MainCamera();
		ButtonMgr.CreateInstance();
		OnClickLoadScene load = Gui<OnClickLoadScene>(0.25f);
		load.sceneName = "Level_Select";
		load.fadeScreen = true;
		Gui<OnClickInstantiate>(0.75f).gameobjectName = "HUD/LeftPanel";
		GameObject kept = UndestroyableGameObject.GetUndestroyableGameObject().gameObject;
		GameObject wii = Scenes.Wake(Scenes.Make("WiiPanel", Vector3.zero));
		wii.AddComponent<WiiOnly>();
		Click(0.75f);
		Assert.NotNull(GameObject.Find("LeftPanel(Clone)"));
		Assert.True(!wii);
		// 0.5 falls between the two textures, each spanning 0.1 on either side of its x.
		Click(0.5f);
		Click(0.25f);
		Click(0.25f);
		// Two clicks on the loader start only one fade.
		Assert.Single(Host.FindAll<FadeScreen>());
		Host.Frames(50);
		// The scene has not loaded 50 frames into the fade, and has by 80.
		Assert.Equal("", Application.loadedLevelName);
		Host.Frames(30);
		Assert.Equal("Level_Select", Application.loadedLevelName);
		Assert.True(kept && !load && !GameObject.Find("LeftPanel(Clone)"));
	}
}
