/*
 * Checks the command line, which is a project file path with a "-" prefix followed by an optional
 * "-DB" or "-FILE" mode, and hands both to ProjectHandler. Bad input prints a message and returns
 * 1. Otherwise it returns 0 once Execute finishes, because Execute reports its own failures
 * instead of throwing.
 */
using System;
using System.IO;

namespace DBTYPCmd
{
    class Program
    {
        static int Main(string[] args)
        {
            //check parameters
            if (args.Length < 1 || args.Length > 2)
            {
                Console.WriteLine("Wrong number of parameters.");
                return 1;
            }

            if (!args[0].StartsWith("-"))
            {
                Console.WriteLine("Parameters delimiters missing.");
                return 1;
            }

            // The dash is cut off, so "-C:\p\x.xml" gives the path C:\p\x.xml.
            string projectPath = args[0].Substring(1);
            if (!File.Exists(projectPath))
            {
                Console.WriteLine("Specified project file is missing.");
                return 1;
            }

            string command = "DB"; //default mode
            if (args.Length == 2)
            {
                if (!args[1].StartsWith("-"))
                {
                    Console.WriteLine("Parameters delimiters missing.");
                    return 1;
                }

                // The mode is upper-cased before the dash is cut, so "-file" and "-File" both
                // become "FILE".
                command = args[1].ToUpper().Substring(1);
            }

            if (command != "DB" && command != "FILE")
            {
                Console.WriteLine("Specified command is not valid. Valid commands are COMPARE and SYNC"); return 1;
            }

            ProjectHandler handler = new ProjectHandler(projectPath,command);

            handler.Execute();

            return 0;

        }
    }
}
