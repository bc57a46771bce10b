/*
 * Passes the command-line arguments to CommandEntry.Run and exits with its result.
 */
namespace LorraRex
{
    static class Program
    {
        static int Main(string[] args)
        {
            return CommandEntry.Run(args);
        }
    }
}
