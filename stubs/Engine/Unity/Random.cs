// Stand-in for UnityEngine (the engine host): Random (Range, value, seed) on System.Random.
namespace UnityEngine
{
    public static class Random
    {
        // A fixed start from the setting GAME_RANDOM_SEED (a test's repeatable run); else a new one each start, as Unity.
        static int s_seed = int.TryParse(System.Environment.GetEnvironmentVariable("GAME_RANDOM_SEED"), out int fixedSeed) ? fixedSeed : System.Environment.TickCount;
        static System.Random s_rng = new System.Random(s_seed);

        public static int seed { get => s_seed; set { s_seed = value; s_rng = new System.Random(value); } }

        public static float value => (float)s_rng.NextDouble();
        // max exclusive; an empty range gives min, as Unity
        public static int Range(int min, int max) => max > min ? s_rng.Next(min, max) : min;
        // max inclusive
        public static float Range(float min, float max) => min + (max - min) * (float)(s_rng.Next(0, 1 << 24) / (double)((1 << 24) - 1));
    }
}
