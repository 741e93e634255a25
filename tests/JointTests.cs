/*
 * Creates bodies without gravity, adds the joint helper scripts with their anchors, wakes them
 * together, and two frames later checks the Unity joints they leave: a hinge, a spring with its
 * visual, a limited hinge for the fixed joint, a motorised hinge, and nothing for helpers without
 * an anchor.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Joint helpers, the spring visual, SetMotor.
public class JointTests : GameTest
{
	// An inactive object with a still body (no gravity).
	static GameObject Body(string name, Vector3 pos, Transform parent = null)
	{
		GameObject go = Scenes.Make(name, pos, parent);
		go.AddComponent<Rigidbody2D>().gravityScale = 0;
		return go;
	}

	static T Joint<T>(GameObject go, GameObject anchor) where T : MonoBehaviour
	{
		T helper = go.AddComponent<T>();
		// Sets the public field gameObjectAnchor by reflection, so every T used here must declare
		// a field of that name.
		typeof(T).GetField("gameObjectAnchor").SetValue(helper, anchor);
		return helper;
	}

	[Fact]
	public void HelpersJoinTheirObjectsOrRemoveThemselvesAndTheSpringVisualFollows()
	{
		GameObject frame = Scenes.Wake(Body("Frame", new Vector3(0, 2, 0)));
		GameObject hook = Scenes.Wake(Scenes.Make("Hook", new Vector3(0, 1, 0), frame.transform));
		GameObject door = Body("Door", new Vector3(2, 2, 0));
		Joint<CustomHingeJoint2D>(door, frame).anchorOffSet = Vector3.right;
		GameObject brick = Body("Brick", new Vector3(0, -2, 0));
		Joint<CustomSpringJoint2D>(brick, hook).distanceRatio = 0.5f;
		GameObject plank = Body("Plank", new Vector3(4, 0, 0));
		Joint<FixedJoint2D>(plank, Scenes.Wake(Scenes.Make("Pin", new Vector3(2, 0, 0))));
		GameObject wheel = Body("Wheel", new Vector3(5, 5, 0));
		wheel.AddComponent<SelfHingeJoint2D>();
		SetMotor motor = wheel.AddComponent<SetMotor>();
		motor.torqueMax = 10; motor.speed = 30;
		GameObject lone = Scenes.Make("Lone", Vector3.zero);
		lone.AddComponent<CustomHingeJoint2D>();
		lone.AddComponent<CustomSpringJoint2D>();
		lone.AddComponent<FixedJoint2D>();
		lone.AddComponent<SetMotor>();
		// All are woken together, after their anchors and settings are set, so each helper already
		// sees them when it wakes.
		foreach (GameObject go in new[] { door, brick, plank, wheel, lone }) Scenes.Wake(go);
		Host.Frames(2);

		// Helpers without an anchor remove themselves and add no joint.
		Assert.True(!lone.GetComponent<MonoBehaviour>() && !lone.GetComponent<Joint2D>());

		HingeJoint2D hinge = door.GetComponent<HingeJoint2D>();
		Assert.True(hinge.connectedBody == frame.rigidbody2D && hinge.collideConnected && hinge.anchor == new Vector2(1, 0));
		HingeJoint2D rigid = plank.GetComponent<HingeJoint2D>();
		Assert.Equal(new Vector2(3, 0), rigid.connectedAnchor);
		Assert.Equal(new Vector2(-1, 0), rigid.anchor);
		// The fixed joint is a hinge limited to ±0.1 between the plank at x 4 and the pin at x 2,
		// not colliding with it.
		Assert.True(rigid.useLimits && rigid.limits.min == -0.1f && rigid.limits.max == 0.1f && !rigid.collideConnected);
		HingeJoint2D axle = wheel.GetComponent<HingeJoint2D>();
		Assert.Equal(new Vector2(5, 5), axle.connectedAnchor);
		// SetMotor sets the hinge's motor and then removes itself.
		Assert.True(axle.useMotor && axle.motor.maxMotorTorque == 10 && axle.motor.motorSpeed == 30 && !wheel.GetComponent<SetMotor>());

		SpringJoint2D spring = brick.GetComponent<SpringJoint2D>();
		Assert.True(spring.connectedBody == frame.rigidbody2D && spring.frequency == 5 && spring.dampingRatio == 0.1f);
		// The hook is the frame's child at world y 1, one below the frame's y of 2, hence the
		// connected anchor (0, -1).
		Assert.Equal(new Vector2(0, -1), spring.connectedAnchor);
		// The brick at y -2 and the hook at y 1 are 3 apart; a ratio of 0.5 gives a rest distance
		// of 1.5.
		Assert.Equal(1.5f, spring.distance, 4);
		Transform visual = Host.FindAll<SpringJointVisual>().Single().transform;
		// The visual sits halfway between brick and hook at y -0.5, stretched along its right
		// axis, which points vertically, to their distance of 3.
		Assert.Equal(new Vector3(0, -0.5f, 0), visual.position);
		Assert.Equal(3, visual.localScale.x, 4);
		Assert.Equal(0, Vector3.Cross(visual.right, Vector3.up).magnitude, 4);
		brick.transform.position = new Vector3(0, -5, 0);
		Host.Frame();
		// Moving the brick to y -5 moves the midpoint to -2 and the length to 6.
		Assert.Equal(new Vector3(0, -2, 0), visual.position);
		Assert.Equal(6, visual.localScale.x, 4);
		// Red, whiter as the spring nears its rest length: saturation (1.5 / 6)^4.
		Color[] colors = visual.GetComponent<MeshFilter>().mesh.colors;
		Object.Destroy(spring);
		Host.Frames(2);
		Assert.True(!visual);
		Assert.All(colors, c => Assert.Equal(new Color(1, 1 / 256f, 1 / 256f), c));
	}
}
