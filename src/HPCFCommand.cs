/*
 * Runs HPCF.exe directly in the Resources path with the given arguments and returns its exit code.
 */
using System.IO;

namespace LorraRex
{
    class HPCFCommand : ICommand
    {
        public int Execute(string parameter)
        {
            return ProcessUtil.RunProcess(
                Path.Combine(PathUtil.ResourcesPath, @"HPCF.exe"),
                parameter, false, 0, true);
        }
    }
}
