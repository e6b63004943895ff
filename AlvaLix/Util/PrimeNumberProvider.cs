/*
 * Finds the primes from 2 to n with a sieve. Composites are zeroed in an array where slot i - 1
 * holds i, and the numbers left are then copied out in order.
 */
using System;

namespace AlvaLix.Util
{
    /// <summary>
    /// 素数求取器
    /// </summary>
    public class PrimeNumberProvider
    {
        /// <summary>
        /// Static and replaced on every call, so the returned array is the same one kept here until
        /// the next call.
        /// </summary>
        private static int[] primeList;
        /// <summary>
        /// 求出所有1～N的自然数中的固有素数的集合
        /// </summary>
        /// <param name="n">非负整数，所有小于等于该数的所有自然数</param>
        /// <returns>返回素数集合</returns>
        public static int[] FindPrime(int n)
        {
            int[] num;
            // Starts as the count of 2..n and drops once for each composite struck, ending at the
            // prime count. For n = 10 it starts at 9; 4, 6, 8, 10 and 9 are struck, leaving 4 for
            // {2, 3, 5, 7}.
            int sum = n - 1;

            num = new int[n];

            for (int i = 2; i <= n; i++)
                num[i - 1] = i;

            //求出1到n之间的固有素数
            for (int i = 2; i <= Math.Sqrt(n); i++)
            {
                if (num[i - 1] != 0)
                {
                    // Starting at i * i is enough because smaller multiples of i were already
                    // struck by smaller primes.
                    int j = i * i;
                    while (j <= n)
                    {
                        if (num[j - 1] != 0)
                        {
                            num[j - 1] = 0;
                            sum--;
                        }
                        j = j + i;
                    }
                }
            }
            // n = 1 gives an empty array. n = 0 makes sum -1, and a negative n fails at the first
            // allocation, so both throw.
            primeList = new int[sum];
            int k = 0;
            for (int i = 2; i <= n; i++)
            {
                if (num[i - 1] != 0)
                {
                    primeList[k] = num[i - 1];
                    k = k + 1;
                }
            }
            return primeList;
        }

    }
}
