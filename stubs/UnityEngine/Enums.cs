// Stand-in for the Unity engine (not the engine): enums and small settings structs (keys, spaces, primitives, languages, force modes, touches, joint limits and motors), written from the scripts' calls.
namespace UnityEngine
{
	public enum KeyCode { None, Backspace, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow }

	public enum Space { World, Self }

	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
	}

	public enum TransparencySortMode { Default, Perspective, Orthographic }

	public enum ForceMode { Force, Impulse, VelocityChange, Acceleration }

	public enum ForceMode2D { Force, Impulse }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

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
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}
}
