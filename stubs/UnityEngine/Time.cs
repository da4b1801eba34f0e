// Stand-in for UnityEngine.Time: a simulated clock that each frame advances by a fixed step, so runs repeat.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        public static float fixedDeltaTime { get { return Engine.Step; } }

        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            deltaTime = step * timeScale;
            time += deltaTime;
            // Here realtimeSinceStartup grows by the simulated step, unlike Unity, where it
            // follows the real clock.
            realtimeSinceStartup += step;
        }
        internal static void Reset()
        {
            time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0f;
            timeScale = 1f;
            frameCount = 0;
        }
    }
}
