// Stand-in for FastNoise Lite: seeded gradient noise in -1..1 at the library's default frequency of
// 0.01; written from the project's calls, not from the library's source.
using System;
using System.Linq;

namespace FastNoise {
    public class FastNoiseLite {
        readonly int[] permutation = new int[512];

        public FastNoiseLite(int seed = 1337) {
            Random random = new Random(seed);
            int[] shuffled = Enumerable.Range(0, 256).OrderBy(i => random.Next()).ToArray();
            for (int i = 0; i < 512; i++) permutation[i] = shuffled[i & 255];
        }

        public float GetNoise(float x, float y) {
            return GetNoise(x, y, 0);
        }

        public float GetNoise(float x, float y, float z) {
            x *= 0.01f;
            y *= 0.01f;
            z *= 0.01f;
            int X = (int)MathF.Floor(x), Y = (int)MathF.Floor(y), Z = (int)MathF.Floor(z);
            x -= X;
            y -= Y;
            z -= Z;
            X &= 255;
            Y &= 255;
            Z &= 255;
            float u = Fade(x), v = Fade(y), w = Fade(z);
            int A = permutation[X] + Y, AA = permutation[A] + Z, AB = permutation[A + 1] + Z;
            int B = permutation[X + 1] + Y, BA = permutation[B] + Z, BB = permutation[B + 1] + Z;
            float near = Lerp(v, Lerp(u, Grad(AA, x, y, z), Grad(BA, x - 1, y, z)), Lerp(u, Grad(AB, x, y - 1, z), Grad(BB, x - 1, y - 1, z)));
            float far = Lerp(v, Lerp(u, Grad(AA + 1, x, y, z - 1), Grad(BA + 1, x - 1, y, z - 1)), Lerp(u, Grad(AB + 1, x, y - 1, z - 1), Grad(BB + 1, x - 1, y - 1, z - 1)));
            return Math.Clamp(Lerp(w, near, far), -1, 1);
        }

        static float Fade(float t) => t * t * t * (t * (t * 6 - 15) + 10);

        static float Lerp(float t, float a, float b) => a + t * (b - a);

        /// <summary>
        /// The dot product of the corner's gradient, one of twelve cube edges, with the offset.
        /// </summary>
        float Grad(int corner, float x, float y, float z) {
            int h = permutation[corner] & 15;
            float u = h < 8 ? x : y, v = h < 4 ? y : h == 12 || h == 14 ? x : z;
            return ((h & 1) == 0 ? u : -u) + ((h & 2) == 0 ? v : -v);
        }
    }
}
