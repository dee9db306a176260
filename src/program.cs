/*
 * Simulates NPARTS particles in three dimensions and reports their total inverse-distance
 * potential over NITER time steps. The fields r, pot and random are shared by every method, and
 * main must allocate r before initPositions fills it. Each step zeroes pot, sums over all pairs,
 * prints every tenth step (0, 10, … 200), then moves every particle randomly.
 */
using System;

namespace cs
{
    class Program
    {
        const int RAND_MAX = 32767; // maximum random number
        const int NPARTS = 1000; // nr of particles
        const int NITER = 201; // number of time steps
        const int DIMS = 3;

        Random random = new Random(Environment.TickCount);
        double[][] r = new double[DIMS][];
        double pot; // total potential energy of all particles
        double distx, disty, distz, dist; // distances in all three axis
        
        public void main()
        {
            int i, j, k;

            // allocating memory for storing particle positions for three coordinates
            for (j = 0; j < DIMS; j++) {
                r[j] = new double[NPARTS];
            }

            initPositions();
            updatePositions();

            j = Environment.TickCount;

            // beginning of time steps
            for (i = 0; i < NITER; i++)
            {
                // computePot only adds to pot, so it is zeroed here to keep each step's sum
                // separate.
                pot = 0;
                computePot();
                // writing result each 10th iteration
                if ((i % 10) == 0)
                    Console.WriteLine("{0}: Potential: {1:##########.###}", i, pot);
                updatePositions();
            }

            k = Environment.TickCount;
            // TickCount is in milliseconds, so dividing the difference by 1000.0 gives seconds,
            // for example 2500 ms prints 2.5.
            Console.WriteLine("Seconds = {0:##########.#########}", (k - j) / 1000.0);
        }

        void computePot()
        {
            // Computation of sum_i(sum_j(1/abs(r[i]-r[j])))
            for (int i = 0; i < NPARTS; i++)
            {
                // Taking only j < i counts each pair once: 1000 particles give 499,500 pairs.
                for (int j = 0; j < i; j++)
                {
                    distx = Math.Pow((r[0][j] - r[0][i]), 2);
                    disty = Math.Pow((r[1][j] - r[1][i]), 2);
                    distz = Math.Pow((r[2][j] - r[2][i]), 2);
                    dist = Math.Sqrt(distx + disty + distz);
                    // If two particles share a position, dist is 0 and pot becomes infinity.
                    pot += (1.0 / dist);
                }
            }
        }

        void updatePositions()
        {
            // updating positions
            for (int j = 0; j < DIMS; j++)
            {
                for (int k = 0; k < NPARTS; k++)
                {
                    // Next(RAND_MAX) returns 0 to 32766, so each coordinate drops by 0.5 to just
                    // under 1.5.
                    r[j][k] -= (0.5 + ((double)random.Next(RAND_MAX) / RAND_MAX));
                }
            }
        }

        void initPositions()
        {
            for (int j = 0; j < DIMS; j++)
            {
                for (int k = 0; k < NPARTS; k++)
                {
                    // Starting coordinates lie in [0.5, 1.5).
                    r[j][k] = 0.5 + ((double)random.Next(RAND_MAX) / RAND_MAX);
                }
            }
        }

        static void Main(string[] args)
        {
            Program p = new Program();

            p.main();

            // Waits for a line of input so the output stays visible.
            Console.ReadLine();
        }
    }
}
