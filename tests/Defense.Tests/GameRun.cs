using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

// Every test swaps the process's console, so none may run beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Defense.Tests
{
    /// <summary>
    /// Runs Game1 the way Program does, on a pad script given as standard input, and keeps the
    /// frame lines it writes: "frame N: item | item | ...".
    /// </summary>
    public class GameRun
    {
        public readonly List<KeyValuePair<int, string[]>> Frames = new List<KeyValuePair<int, string[]>>();

        /// <summary>Skips the logo and title and waits on the intro panel's "PRESS START...".</summary>
        public const string ToIntro = "25\nStart\n25\nStart\n100\n";

        /// <summary>From the intro panel to the main menu with its guard window passed.</summary>
        public const string ToMainMenu = ToIntro + "Start\n110\n";

        /// <summary>From the main menu through Level Select to the level it starts (4 in the trial).</summary>
        public const string ToLevel = ToMainMenu + "A\n30\nA\n";

        public GameRun(string script)
        {
            TextReader input = Console.In;
            TextWriter output = Console.Out;
            StringWriter written = new StringWriter();
            try
            {
                Console.SetIn(new StringReader(script));
                Console.SetOut(written);
                using (Game1 game = new Game1())
                {
                    game.Run();
                }
            }
            finally
            {
                Console.SetIn(input);
                Console.SetOut(output);
            }

            foreach (string line in written.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries))
            {
                int colon = line.IndexOf(':');
                string[] items = line.Substring(colon + 1).Split(" | ", StringSplitOptions.RemoveEmptyEntries)
                                     .Select(item => item.Trim()).ToArray();
                Frames.Add(new KeyValuePair<int, string[]>(int.Parse(line.Substring(6, colon - 6)), items));
            }
        }

        /// <summary>The number of the first frame at or after 'from' whose line holds the item.</summary>
        public int First(string item, int from = 0)
        {
            foreach (KeyValuePair<int, string[]> frame in Frames)
                if (frame.Key >= from && frame.Value.Contains(item))
                    return frame.Key;
            return -1;
        }

        /// <summary>The items on screen at the given frame: those of the last line written by then.</summary>
        public string[] At(int frame)
        {
            string[] items = new string[0];
            foreach (KeyValuePair<int, string[]> line in Frames)
                if (line.Key <= frame)
                    items = line.Value;
            return items;
        }

        public int LastFrame { get { return Frames.Count == 0 ? 0 : Frames[Frames.Count - 1].Key; } }
    }
}
