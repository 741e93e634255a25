using System.Linq;
using UnityEngine;
using Xunit;

// Job 21: joint helpers, the spring visual, SetMotor.
public class JointTests : GameTest
{
	static GameObject Body(string name, Vector3 pos, Transform parent = null)
	{
		GameObject go = Scenes.Make(name, pos, parent);
		go.AddComponent<Rigidbody2D>().gravityScale = 0;
		return go;
	}

	static T Joint<T>(GameObject go, GameObject anchor) where T : MonoBehaviour
	{
		T helper = go.AddComponent<T>();
		typeof(T).GetField("gameObjectAnchor").SetValue(helper, anchor);
		return helper;
	}

	[Fact]
	public void HelpersJoinTheirObjectsAndTheSpringVisualFollows()
	{
		GameObject frame = Scenes.Wake(Body("Frame", new Vector3(0, 2, 0)));
		GameObject hook = Scenes.Wake(Scenes.Make("Hook", new Vector3(0, 1, 0), frame.transform));
		CustomHingeJoint2D door = Joint<CustomHingeJoint2D>(Body("Door", new Vector3(2, 2, 0)), frame);
		door.anchorOffSet = new Vector3(0.5f, 0, 0);
		Scenes.Wake(door.gameObject);
		GameObject brick = Body("Brick", new Vector3(0, -2, 0));
		Joint<CustomSpringJoint2D>(brick, hook).distanceRatio = 0.5f;
		Scenes.Wake(brick);
		Scenes.Wake(Joint<FixedJoint2D>(Body("Plank", new Vector3(4, 0, 0)), Scenes.Wake(Scenes.Make("Pin", new Vector3(2, 0, 0)))).gameObject);
		GameObject wheel = Body("Wheel", new Vector3(5, 5, 0));
		wheel.AddComponent<SelfHingeJoint2D>();
		SetMotor motor = wheel.AddComponent<SetMotor>();
		motor.torqueMax = 10; motor.speed = 30;
		Scenes.Wake(wheel);
		Host.Frames(2);

		HingeJoint2D hinge = door.GetComponent<HingeJoint2D>();
		Assert.True(hinge.connectedBody == frame.rigidbody2D && hinge.collideConnected);
		Assert.Equal(new Vector2(0.5f, 0), hinge.anchor);
		HingeJoint2D plank = GameObject.Find("Plank").GetComponent<HingeJoint2D>();
		Assert.Equal(new Vector2(3, 0), plank.connectedAnchor);
		Assert.Equal(new Vector2(-1, 0), plank.anchor);
		Assert.True(plank.useLimits && plank.limits.min == 0.1f && plank.limits.max == -0.1f && !plank.collideConnected);
		HingeJoint2D axle = wheel.GetComponent<HingeJoint2D>();
		Assert.Equal(new Vector2(5, 5), axle.connectedAnchor);
		Assert.True(axle.useMotor && axle.motor.maxMotorTorque == 10 && axle.motor.motorSpeed == 30);
		Assert.Null(wheel.GetComponent<SetMotor>());

		SpringJoint2D spring = brick.GetComponent<SpringJoint2D>();
		Assert.True(spring.connectedBody == frame.rigidbody2D && spring.frequency == 5 && spring.dampingRatio == 0.1f);
		Assert.Equal(new Vector2(0, -1), spring.connectedAnchor);
		Assert.Equal(1.5f, spring.distance, 4);
		Transform visual = Host.FindAll<SpringJointVisual>().Single().transform;
		Assert.Equal(new Vector3(0, -0.5f, 0), visual.position);
		Assert.Equal(3, visual.localScale.x, 4);
		Assert.Equal(0, Vector3.Cross(visual.right, Vector3.up).magnitude, 4);
		brick.transform.position = new Vector3(0, -4, 0);
		Host.Frame();
		Assert.Equal(new Vector3(0, -1.5f, 0), visual.position);
		Assert.Equal(5, visual.localScale.x, 4);
		Object.Destroy(spring);
		Host.Frames(2);
		Assert.True(!visual);
		Assert.Empty(Host.FindAll<SpringJointVisual>());
	}

	[Fact]
	public void TheSpringReddensAsItStretches()
	{
		GameObject frame = Scenes.Wake(Body("Frame", new Vector3(0, 2, 0)));
		GameObject brick = Body("Brick", new Vector3(0, 0, 0));
		Scenes.Wake(Joint<CustomSpringJoint2D>(brick, frame).gameObject);
		Host.Frame();
		brick.transform.position = new Vector3(0, -2, 0);
		Host.Frame();
		Color[] colors = Host.FindAll<SpringJointVisual>().Single().GetComponent<MeshFilter>().mesh.colors;
		Assert.All(colors, c => Assert.Equal(new Color(1, 0.0625f, 0.0625f), c));
	}

	[Fact]
	public void HelpersWithoutAnAnchorRemoveThemselvesAndWorldPointsServeWithoutABody()
	{
		GameObject lone = Scenes.Make("Lone", Vector3.zero);
		lone.AddComponent<CustomHingeJoint2D>();
		lone.AddComponent<CustomSpringJoint2D>();
		lone.AddComponent<FixedJoint2D>();
		lone.AddComponent<SetMotor>();
		Scenes.Wake(lone);
		GameObject post = Scenes.Wake(Scenes.Make("Post", new Vector3(0, 3, 0)));
		GameObject gate = Scenes.Make("Gate", new Vector3(2, 0, 0));
		gate.transform.localScale = new Vector3(2, 2, 1);
		Joint<CustomHingeJoint2D>(gate, post).anchorOffSet = new Vector3(0, 1, 0);
		Scenes.Wake(gate);
		BrickSpringJoint2D bounce = Joint<BrickSpringJoint2D>(Scenes.Make("Bounce", new Vector3(0, -1, 0)), post);
		bounce.connectedAnchorOffset = new Vector2(1, 0);
		Scenes.Wake(bounce.gameObject);
		Host.Frames(2);

		Assert.True(!lone.GetComponent<MonoBehaviour>() && !lone.GetComponent<Joint2D>());
		HingeJoint2D hinge = gate.GetComponent<HingeJoint2D>();
		Assert.Equal(new Vector2(0, 3), hinge.connectedAnchor);
		Assert.Equal(new Vector2(-1, 2.5f), hinge.anchor);
		SpringJoint2D spring = bounce.GetComponent<SpringJoint2D>();
		Assert.Equal(new Vector2(1, 3), spring.connectedAnchor);
		Assert.Equal(Mathf.Sqrt(17), spring.distance, 4);
		Assert.Equal(5, spring.frequency);
	}
}
