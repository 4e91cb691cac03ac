// Stand-in for the Unity engine's physics: joints. They keep their settings; nothing is simulated
// and they never break on their own.
namespace UnityEngine
{
	/// <summary>
	/// Joints keep their settings as plain fields: breakForce starts infinite, and a
	/// ConfigurableJoint starts with every motion Free and its x drive in Position mode.
	/// </summary>
	public enum JointDriveMode { None = 0, Position = 1, Velocity = 2 }

	public enum ConfigurableJointMotion { Locked = 0, Free = 2 }

	public enum JointProjectionMode { None = 0, PositionAndRotation = 1 }

	public struct JointDrive
	{
		public JointDriveMode mode;
	}

	public struct JointLimits
	{
		public float min;
		public float minBounce;
		public float max;
		public float maxBounce;
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 anchor = Vector3.zero;
		public Vector3 axis = new Vector3(1f, 0f, 0f);
		public float breakForce = float.PositiveInfinity;
	}

	public class HingeJoint : Joint
	{
		public JointLimits limits;
		public bool useLimits;
	}

	public class ConfigurableJoint : Joint
	{
		public ConfigurableJointMotion xMotion = ConfigurableJointMotion.Free;
		public ConfigurableJointMotion yMotion = ConfigurableJointMotion.Free;
		public ConfigurableJointMotion zMotion = ConfigurableJointMotion.Free;
		public ConfigurableJointMotion angularXMotion = ConfigurableJointMotion.Free;
		public ConfigurableJointMotion angularYMotion = ConfigurableJointMotion.Free;
		public ConfigurableJointMotion angularZMotion = ConfigurableJointMotion.Free;
		public JointDrive xDrive = new JointDrive { mode = JointDriveMode.Position };
		public Vector3 targetVelocity = Vector3.zero;
		public JointProjectionMode projectionMode;
		public float projectionDistance = 0.1f;
		public float projectionAngle = 5f;
		public bool configuredInWorldSpace;
	}
}
