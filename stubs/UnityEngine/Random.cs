// Stand-in for the engine: random numbers.
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random Generator = new System.Random();

        /// <summary>
        /// The maximum is excluded; it gives min when max is not above min.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : Generator.Next(minInclusive, maxExclusive);
        }

        /// <summary>
        /// A uniformly distributed rotation.
        /// </summary>
        public static Quaternion rotation
        {
            get
            {
                double u1 = Generator.NextDouble();
                double u2 = Generator.NextDouble() * 2.0 * Math.PI;
                double u3 = Generator.NextDouble() * 2.0 * Math.PI;
                double a = Math.Sqrt(1.0 - u1);
                double b = Math.Sqrt(u1);
                return new Quaternion((float)(a * Math.Sin(u2)), (float)(a * Math.Cos(u2)), (float)(b * Math.Sin(u3)), (float)(b * Math.Cos(u3)));
            }
        }
    }
}
