// Stand-in for the bundled tools that LorraRex starts, which exist only on the target system:
// writes each argument on a line of its own and exits with the number of arguments.
using System;

static class Tool
{
    static int Main(string[] args)
    {
        foreach (string arg in args)
        {
            Console.WriteLine(arg);
        }
        return args.Length;
    }
}
