/*
 * Runs SolutionFinder\SolutionFinder.exe relative to the current directory cached at first use and
 * returns its exit code.
 */
using System.IO;

namespace LorraRex
{
    class SolutionFinderCommand : ICommand
    {
        public int Execute(string parameter)
        {
            return ProcessUtil.RunProcess(
                Path.Combine(PathUtil.AppResourcesPath, @"SolutionFinder\SolutionFinder.exe"),
                parameter, false, 0, true);
        }
    }
}
