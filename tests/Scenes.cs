using UnityEngine;

// Test helper: builds what the game's scenes hold, as the engine would load them (fields set
// before Awake), and gives the input and physics events a player and the engine would.
public static class Scenes
{
	// An object made inactive, so that fields can be set before its scripts wake; Wake it after.
	public static GameObject Make(string name, Vector3 position, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (parent != null) go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	public static GameObject Wake(GameObject go)
	{
		go.SetActive(true);
		return go;
	}

	public static Camera MainCamera()
	{
		GameObject cam = new GameObject("Main Camera");
		cam.transform.position = new Vector3(0, 0, -10);
		return cam.AddComponent<Camera>();
	}

	// A level scene: the camera with LevelManager, a TrajectoryCannon under an animated parent.
	public static LevelManager Level(int nbGold = 1, int nbProjectiles = 10, string level = "Level_001")
	{
		Host.Clear(level);
		GameObject cam = Make("Main Camera", new Vector3(0, 0, -10));
		cam.AddComponent<Camera>();
		LevelManager manager = cam.AddComponent<LevelManager>();
		manager.nbGold = nbGold;
		manager.nbProjectiles = nbProjectiles;
		GameObject holder = Make("CannonHolder", new Vector3(0, 4, 0));
		holder.AddComponent<Animation>();
		GameObject cannon = Make("Cannon", new Vector3(0, 4, 0), holder.transform);
		cannon.AddComponent<AudioSource>();
		GameObject particles = Make("CannonParticles", new Vector3(0, 4, 0), cannon.transform);
		particles.AddComponent<ParticleSystem>().playOnAwake = false;
		TrajectoryCannon trajectory = cannon.AddComponent<TrajectoryCannon>();
		// The scene's cannon turns about the flipped axis, and its visual points the barrel back.
		cannon.transform.rotation = Quaternion.Euler(0, 180, 0);
		GameObject visual = Wake(Make("CannonVisual", new Vector3(0, 4, 0), cannon.transform));
		visual.transform.localRotation = Quaternion.Euler(0, 0, 180);
		trajectory.visualCannon = visual;
		trajectory.GameObjectParticles = particles;
		Wake(cam);
		Wake(holder);
		Wake(cannon);
		Wake(particles);
		return manager;
	}

	// A brick with its lit and unlit materials, a renderer, a 2D collider and particles.
	public static T Brick<T>(Vector3 position, Transform parent = null) where T : Brick
	{
		GameObject go = Make(typeof(T).Name, position, parent);
		go.AddComponent<Renderer>();
		go.AddComponent<BoxCollider2D>();
		go.AddComponent<ParticleSystem>().playOnAwake = false;
		T brick = go.AddComponent<T>();
		brick.matEnabled = new Material("BrickOn");
		brick.matDisabled = new Material("BrickOff");
		Wake(go);
		return brick;
	}

	// A button a menu scene holds: T (ButtonNav or a subclass) with its id, a child label and
	// overlay, and a collider for clicks; left inactive (not woken) when `wake` is false.
	public static T Button<T>(string name, int id, string label, Vector3 position, bool wake = true) where T : ButtonNav
	{
		GameObject go = Make(name, position);
		go.AddComponent<BoxCollider>();
		T button = go.AddComponent<T>();
		button.id = id;
		button.textMesh = Wake(Make("Label", position, go.transform)).AddComponent<TextMesh>();
		button.textMesh.text = label;
		button.overlay = Wake(Make("Overlay", position, go.transform));
		return wake ? Wake(go).GetComponent<T>() : button;
	}

	// A menu scene (the map's pop-ups): the camera in front of the pop-ups, and the real-time clock
	// they slide by while the game is paused.
	public static Camera MenuScene()
	{
		Camera cam = MainCamera();
		cam.transform.position = new Vector3(0, 0, -100);
		Object.Instantiate(Resources.Load("CustomTime"));
		return cam;
	}

	// The button at `path` ("Back", "MultiBall/Buy") of the pop-up on screen.
	public static ButtonNav PopUpButton(string path)
	{
		return Host.FindAll<ButtonNav>().Find(b => b.gameObject.activeInHierarchy && ("/" + b.transform.parent.name + "/" + b.name).EndsWith("/" + path));
	}

	// Clicks that button, which must be on screen, and lets the menus slide for two seconds.
	public static void ClickPopUp(string path)
	{
		Vector3 world = PopUpButton(path).transform.position;
		Xunit.Assert.InRange(Camera.main.WorldToScreenPoint(world).y, 0, Screen.height);
		Click(world);
		Host.Frames(120);
	}

	// Moves the mouse over a world point, presses for one frame and releases on the next.
	public static void Click(Vector3 world)
	{
		Host.MoveMouse(Camera.main.WorldToScreenPoint(world));
		Host.Press();
		Host.Frame();
		Host.Release();
		Host.Frame();
	}

	// Aims at a world point and releases the button, as a player's shot.
	public static void Shoot(Vector3 world)
	{
		Host.MoveMouse(Camera.main.WorldToScreenPoint(world));
		Host.Frames(30);
		Host.Release();
		Host.Frame();
	}

	// What physics would deliver: the ball hits `target`, or enters its trigger.
	// `part`: the brick of a group `target` that the ball touches.
	public static void Collide(GameObject target, GameObject ball, string message = "OnCollisionEnter2D", GameObject part = null)
	{
		Collider2D ballCollider = ball.GetComponent<Collider2D>();
		ContactPoint2D contact = new ContactPoint2D { collider = ballCollider, otherCollider = (part ?? target).GetComponent<Collider2D>(), point = ball.transform.position };
		target.SendMessage(message, new Collision2D { gameObject = ball, collider = ballCollider, contacts = new[] { contact } });
	}

	public static void Trigger(GameObject target, GameObject ball, string message = "OnTriggerEnter2D")
	{
		target.SendMessage(message, ball.GetComponent<Collider2D>());
	}
}
