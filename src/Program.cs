/*
 * Reads command-line pairs such as "-src a.txt" into the PostHandle settings, then runs the
 * export.
 */
using System;

namespace protoPostHandle
{
    class Program
    {
        static void Main(string[] args)
        {
            PostHandle handle = new PostHandle();
            handle.init();
            int index = 0;
            while (index < args.Length)
            {
                if (handle.ArgsSettings.ContainsKey(args[index]))
                {
                    string key = args[index];
                    // A known flag given last with no value stops parsing, but export still runs.
                    if (index + 1 >= args.Length)
                    {
                        Console.WriteLine("error param {0}", args[index]);
                        break;
                    }
                    // If a flag is repeated, the later value overwrites the earlier one.
                    handle.ArgsSettings[key] = args[index + 1];
                    index += 2;
                }
                else {
                    // Unknown tokens are reported and skipped one at a time.
                    Console.WriteLine("error param {0}", args[index]);
                    index++;
                }
            }
            handle.export();
        }
    }
}
