// Stand-in for the game engine (onscripter-en.exe), which this machine doesn't have:
// started, it says that it runs, where, and whether the game's files are there.
using System;
using System.IO;

namespace Onscripter
{
    static class Program
    {
        static void Main()
        {
            Console.WriteLine("onscripter-en stand-in started in " + Environment.CurrentDirectory +
                              " (arc.nsa: " + File.Exists("arc.nsa") + ", default.ttf: " + File.Exists("default.ttf") + ")");
        }
    }
}
