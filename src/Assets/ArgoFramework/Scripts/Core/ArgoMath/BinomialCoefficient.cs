/*
 * Computes binomial coefficients from a Pascal's triangle that is shared and grown only when
 * needed, so each row is built once and later calls just index into it.
 */
using System.Collections.Generic;

namespace Assets.ArgoFramework.Scripts.Core.ArgoMath
{
    public class BinomialCoefficient
    {
        private static BinomialCoefficient instance;

        private static BinomialCoefficient Instance
        {
            get { return instance ?? (instance = new BinomialCoefficient()); }
        }

        private List<long[]> pascalTriangle = new List<long[]>();

        /// <summary>
        /// Returns -1 when either argument is negative or k exceeds n. Otherwise it makes sure rows
        /// 0..n exist and reads entry k of row n; for example, n=4 and k=2 gives 6.
        /// </summary>
        public static long С(int n, int k)
        {
            if (n < 0 || k < 0 || k > n)
            {
                return -1;
            }

            Instance.ConstructTriangleIfNeeded(n);

            return Instance.pascalTriangle[n][k];
        }

        private void ConstructTriangleIfNeeded(int length)
        {
            if (pascalTriangle.Count > length + 1)
            {
                return;
            }

            // Appends only the missing rows, each built from the one before it: row 3 is 1,3,3,1,
            // so row 4 gets 1, 1+3, 3+3, 3+1, 1.
            for (int i = pascalTriangle.Count; i <= length; i++)
            {
                long[] pascalLine = new long[i + 1];
                pascalLine[0] = pascalLine[i] = 1;
                int j;
                for (j = 1; j < i; j++)
                {
                    pascalLine[j] = pascalTriangle[i - 1][j - 1] + pascalTriangle[i - 1][j];
                }

                pascalTriangle.Add(pascalLine);
            }
        }
    }
}
