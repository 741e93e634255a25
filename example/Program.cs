/*
 * Builds one level scene by hand and then plays it with simulated mouse input and hand-sent
 * physics messages. BuildLevel creates a camera that holds the LevelManager, a cannon under a
 * holder, five bricks (three of them under a BrickGroup) and a casket with a trigger child. Each
 * object stays inactive until its fields are set. Main then takes up to 20 shots, each aimed at a
 * brick that is not enabled, and feeds collision messages to that brick until it reports enabled
 * or is destroyed. After a win it clicks the winner popup's next button, waits for the LevelSelect
 * scene and prints the score and the saved progress.
 */
using System;
using System.Linq;
using UnityEngine;

// The start: does the engine's part for one level scene (Level_001), then plays it as a player
// would, at 60 frames a second. Every rule comes from the game's scripts in src/.
public static class Program
{
	// An object made inactive, so that fields can be set before its scripts wake (SetActive(true)).
	static GameObject Make(string name, float x, float y, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (parent != null) go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// Template handed to the Brick3Hit and Brick1HitReverse bricks; BuildLevel sets it before any
	/// Brick call, because a brick made earlier would get null.
	/// </summary>
	static GameObject outline;

	static void Brick<T>(float x, float y, Transform group = null) where T : Brick
	{
		GameObject go = Make(typeof(T).Name, x, y, group);
		go.AddComponent<Renderer>();
		go.AddComponent<BoxCollider2D>();
		go.AddComponent<ParticleSystem>().playOnAwake = false;
		T brick = go.AddComponent<T>();
		brick.matEnabled = new Material("BrickOn");
		brick.matDisabled = new Material("BrickOff");
		// Every T passed here must derive from BrickGoldable, because goldable is used without a
		// null check.
		BrickGoldable goldable = brick as BrickGoldable;
		goldable.matEnabledGold = new Material("GoldOn");
		goldable.matDisabledGold = new Material("GoldOff");
		if (brick is Brick3Hit) (brick as Brick3Hit).visualProtectionToInstantiate = outline;
		if (brick is Brick1HitReverse) (brick as Brick1HitReverse).visualReverseToInstantiate = outline;
		// Activated last, so the brick's scripts wake with both material pairs and the outline
		// already set.
		go.SetActive(true);
	}

	/// <summary>
	/// Unlike Make, the child is created active and placed at its parent's origin; it counts as
	/// active in the hierarchy only once the parent is activated.
	/// </summary>
	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	static void BuildLevel()
	{
		// Resets the scene, input and time scale, and sets loadedLevelName to "Level_001".
		Host.Clear("Level_001");
		GameObject cam = Make("Main Camera", 0, 0);
		// The z of -10 only changes the screen z: the orthographic mapping of x and y depends on
		// the camera's x, y and rotation.
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		LevelManager manager = cam.AddComponent<LevelManager>();
		manager.nbGold = 2;
		manager.nbProjectiles = 6;
		cam.SetActive(true);

		GameObject holder = Make("CannonHolder", 0, 4);
		holder.AddComponent<Animation>();
		GameObject cannon = Make("Cannon", 0, 4, holder.transform);
		cannon.AddComponent<AudioSource>();
		GameObject particles = Make("CannonParticles", 0, 4, cannon.transform);
		particles.AddComponent<ParticleSystem>().playOnAwake = false;
		TrajectoryCannon trajectory = cannon.AddComponent<TrajectoryCannon>();
		// The scene's cannon turns about the flipped axis, and its visual points the barrel back.
		cannon.transform.rotation = Quaternion.Euler(0, 180, 0);
		GameObject visual = Make("CannonVisual", 0, 4, cannon.transform);
		visual.transform.localRotation = Quaternion.Euler(0, 0, 180);
		visual.SetActive(true);
		trajectory.visualCannon = visual;
		trajectory.GameObjectParticles = particles;
		holder.SetActive(true);
		cannon.SetActive(true);
		particles.SetActive(true);

		// Never activated itself; it is only referenced by the bricks.
		outline = Make("Outline", 0, 0);
		outline.AddComponent<Renderer>();
		GameObject group = Make("BrickGroup", 0, 0);
		group.AddComponent<BrickGroup>();
		Brick<Brick1Hit>(-2, 0, group.transform);
		Brick<Brick3Hit>(0, 0, group.transform);
		Brick<Brick1HitReverse>(2, 0, group.transform);
		group.SetActive(true);
		// These two bricks have no parent, so Hit sends their messages to the brick itself.
		Brick<Brick1Hit>(-3, -2);
		Brick<Brick3Hit>(3, -2);

		GameObject casket = Make("Casket", 0, -3.5f);
		Casket box = casket.AddComponent<Casket>();
		box.gameObjectOpen = Child(casket, "Open");
		box.gameObjectClose = Child(casket, "Close");
		box.dustPartOpen = Child(casket, "DustOpen");
		box.dustPartOpen.AddComponent<ParticleSystem>().playOnAwake = false;
		box.dustPartClose = Child(casket, "DustClose");
		box.dustPartClose.AddComponent<ParticleSystem>().playOnAwake = false;
		GameObject mouth = Child(casket, "Trigger");
		mouth.AddComponent<BoxCollider2D>().isTrigger = true;
		mouth.AddComponent<Casket_Trigger>().casket = casket;
		casket.SetActive(true);
	}

	// What physics would deliver: the ball hits a brick, through its group when it has one.
	static void Hit(Brick brick, GameObject ball)
	{
		Collider2D ballCollider = ball.GetComponent<Collider2D>();
		// The contact point is the brick's centre, not a point on its edge.
		ContactPoint2D contact = new ContactPoint2D { collider = ballCollider, otherCollider = brick.GetComponent<Collider2D>(), point = brick.transform.position };
		Collision2D collision = new Collision2D { gameObject = ball, collider = ballCollider, contacts = new[] { contact } };
		GameObject receiver = brick.transform.parent != null ? brick.transform.parent.gameObject : brick.gameObject;
		// Enter and Exit go out in the same call, with no frame between them.
		receiver.SendMessage("OnCollisionEnter2D", collision);
		receiver.SendMessage("OnCollisionExit2D", collision);
	}

	/// <summary>
	/// With the default 1024x768 screen and an orthographic size of 5, the half width is 5*1024/768
	/// ≈ 6.667. A brick at (-2, 0) therefore maps to x = (-2/6.667+1)/2*1024 = 358.4 and y =
	/// (0/5+1)/2*768 = 384.
	/// </summary>
	static void MoveMouseTo(Vector3 world) { Host.MoveMouse(Camera.main.WorldToScreenPoint(world)); }

	static bool Until(Func<bool> done, int maxFrames)
	{
		// Runs at most maxFrames frames and stops early once done is true. If done is already
		// true, no frame runs.
		for (int i = 0; i < maxFrames && !done(); i++) Host.Frame();
		// Checked once more so that a condition met on the last frame still counts as success.
		return done();
	}

	public static void Main()
	{
		BuildLevel();
		LevelManager level = LevelManager.GetInstance();
		// 70 frames, about 1.17 s at 60 fps, pass before the first shot.
		Host.Frames(70);
		for (int shot = 0; shot < 20 && !level.IsWinner(); shot++)
		{
			// The result is ignored: after 600 frames (10 s) the shot goes ahead anyway.
			Until(() => level.GetCurrentLevelState() == LevelManager.LevelState.BEGIN_TURN, 600);
			// Gold bricks sort first. OrderBy is stable, so ties keep FindAll's creation order.
			// First throws if every brick is already enabled.
			Brick target = Host.FindAll<Brick>().Where(b => !b.IsEnable()).OrderBy(b => b.IsGold() ? 0 : 1).First();
			Console.WriteLine("Shot " + (shot + 1) + " at " + target.name + (target.IsGold() ? " (gold)" : ""));
			MoveMouseTo(target.transform.position);
			Host.Press();
			// The button is held for 30 frames (0.5 s) before release.
			Host.Frames(30);
			Host.Release();
			Host.Frame();
			// The newest Projectile is the last one in creation order.
			GameObject ball = Host.FindAll<Projectile>().Last().gameObject;
			// A destroyed brick converts to false, which ends the loop just as an enabled brick
			// does. Hits are spaced 20 frames apart.
			while (target && !target.IsEnable())
			{
				Hit(target, ball);
				Host.Frames(20);
			}
			// Single throws unless exactly one TriggerEnd exists. The ball's collider is the
			// message argument.
			Host.FindAll<TriggerEnd>().Single().gameObject.SendMessage("OnTriggerEnter2D", ball.GetComponent<Collider2D>());
			Host.Frame();
		}
		// Waits at most 3600 frames, 60 s of simulated time.
		if (!Until(() => Host.FindAll<PopupWinner>().Any(), 3600)) throw new Exception("no winner menu");
		Host.Frames(180);
		PopupWinner menu = Host.FindAll<PopupWinner>().Single();
		MoveMouseTo(menu.buttonNext.transform.position);
		// Press and Release each get their own frame, so the button's down and up edges fall on
		// separate frames.
		Host.Press();
		Host.Frame();
		Host.Release();
		Host.Frame();
		// Another 60 s limit, this one for the scene change to LevelSelect.
		if (!Until(() => Application.loadedLevelName == "LevelSelect", 3600)) throw new Exception("the map was not loaded");

		Console.WriteLine("Score: " + Score.GetScore());
		Console.WriteLine("Saved progression: " + SavedProperties.GetProgression());
		Console.WriteLine("Best score of level 1: " + SavedProperties.GetScore(1));
		Console.WriteLine("Stars of level 1: " + SavedProperties.GetStarsInLevel(1));
	}
}
