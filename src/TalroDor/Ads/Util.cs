/*
 * Adds an in-place Fisher-Yates shuffle extension for any IList, using one shared random
 * generator.
 */
using System;
using System.Collections.Generic;

namespace TalroDor.Ads
{
    public static class Util
    {
        private static System.Random rng = new System.Random();

        public static void Shuffle<T>(this IList<T> list)
        {
            int n = list.Count;
            while (n > 1)
            {
                n--;
                // k spans 0 to n inclusive, so an item may keep its slot, and lists shorter than
                // two items are left untouched.
                int k = rng.Next(n + 1);
                T value = list[k];
                list[k] = list[n];
                list[n] = value;
            }
        }
    }
}
