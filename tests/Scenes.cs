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
		trajectory.visualCannon = cannon;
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
