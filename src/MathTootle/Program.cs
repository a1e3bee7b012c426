/*
 * Checks for a rule file and a generator file path, then builds a Tootle, which starts playing in
 * its constructor, until a key is pressed.
 */
using System;
using EVTELIO.Music;

namespace MathTootle {
    class Program {
        static void Main(string[] args) {
            if (args.Length != 2) {
                Console.WriteLine("Usage: MathTootle.exe Rulefile Generatorfile");
                return;
            }
            Tootle tootle = new Tootle(args[0], args[1]);
            Console.WriteLine("Press any key to exit...");
            Console.ReadKey();
            // Stopping waits for the play thread before releasing the clock and device.
            tootle.Stop();
        }
    }
}
