// Stand-in for the Unity engine (not the engine): enums and small settings structs (keys, spaces,
// primitives, languages, touches, joint limits and motors), written from the scripts' calls.
namespace UnityEngine
{
	public enum KeyCode { None, Return, Escape, UpArrow, DownArrow, RightArrow, LeftArrow }

	public enum Space { World, Self }

	public enum PrimitiveType { Cube }

	public enum SystemLanguage { English, French, German, Spanish }

	public enum TransparencySortMode { Default, Orthographic }

	public struct JointAngleLimits2D
	{
		public float min { get; set; }
		public float max { get; set; }
	}

	public struct JointMotor2D
	{
		public float motorSpeed { get; set; }
		public float maxMotorTorque { get; set; }
	}

	public struct SoftJointLimit
	{
		public float limit { get; set; }
		public float spring { get; set; }
		public float damper { get; set; }
		public float bounciness { get; set; }
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
	}
}
