/*
 * Tests a program by reflection, reaching its Program type, Main, a field r, a method computePot
 * and a field pot by name. One test swaps the console streams, runs Main and checks the printed
 * lines. The other fills r with positions and checks pot.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;

namespace cs.Tests
{
    public class ProgramTests
    {
        static readonly Type Program = Type.GetType("cs.Program, cs");
        /// <summary>
        /// Covers static and instance, public and nonpublic members, so private ones are found.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        [Fact]
        public void RunPrintsPotentialEvery10thStepThenSecondsAndWaitsForEnter()
        {
            var output = new StringWriter();
            // One newline lets Main's wait for Enter finish; Peek returning -1 later shows it was
            // read.
            var input = new StringReader("\n");
            Console.SetOut(output);
            Console.SetIn(input);

            Program.GetMethod("Main", Any).Invoke(null, new object[] { new string[0] });

            string[] lines = output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
            // Steps 0 to 200 every 10 give 21 potential lines, plus one Seconds line.
            Assert.Equal(22, lines.Length);
            var pots = new double[21];
            for (int i = 0; i < 21; i++)
            {
                Match m = Regex.Match(lines[i], @"^(\d+): Potential: (.+)$");
                Assert.Equal((i * 10).ToString(), m.Groups[1].Value);
                pots[i] = double.Parse(m.Groups[2].Value);
                Assert.True(pots[i] > 0);
            }
            // the particles drift apart, so a pot piled up across steps would not fall
            Assert.True(pots[20] < pots[0]);
            Assert.StartsWith("Seconds = ", lines[21]);
            // Substring(10) skips the ten characters of "Seconds = ".
            Assert.True(double.Parse(lines[21].Substring(10)) > 0);
            Assert.Equal(-1, input.Peek());
        }

        [Fact]
        public void ComputePotCountsEveryPairOnce()
        {
            object p = Activator.CreateInstance(Program);
            var r = (double[][])Program.GetField("r", Any).GetValue(p);
            for (int j = 0; j < 3; j++) r[j] = new double[1000];
            for (int k = 0; k < 1000; k++) r[0][k] = k; // on a line at x = 0, 1, ..., 999

            Program.GetMethod("computePot", Any).Invoke(p, null);

            double expected = 0;
            // The 1000 - d pairs at distance d each add 1/d, so d = 1 adds 999.
            for (int d = 1; d < 1000; d++) expected += (1000.0 - d) / d;
            Assert.Equal(expected, (double)Program.GetField("pot", Any).GetValue(p), 6);
        }
    }
}
