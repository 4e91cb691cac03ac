// Stand-in for the Unity engine: Time, advanced by the frame loop from the host's real step.
namespace UnityEngine
{
	public static class Time
	{
		static float frameTime;
		static float frameDelta;
		static float levelLoadTime;
		static bool inFixedStep;

		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float fixedTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }

		public static float time { get { return inFixedStep ? fixedTime : frameTime; } }
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }

		internal static void BeginFrame(float realDelta)
		{
			realtimeSinceStartup += realDelta;
			frameDelta = realDelta * timeScale;
			frameTime += frameDelta;
		}

		/// <summary>Moves fixedTime one fixed step on when it is behind the frame time.</summary>
		internal static bool BeginFixedStep()
		{
			if (fixedTime + fixedDeltaTime > frameTime + 0.0001f)
				return false;
			fixedTime += fixedDeltaTime;
			inFixedStep = true;
			return true;
		}

		internal static void EndFixedStep()
		{
			inFixedStep = false;
		}

		internal static void LevelLoaded()
		{
			levelLoadTime = frameTime;
		}

		internal static void Reset()
		{
			frameTime = frameDelta = levelLoadTime = 0;
			fixedTime = realtimeSinceStartup = 0;
			inFixedStep = false;
			timeScale = 1;
			fixedDeltaTime = 0.02f;
		}
	}
}
