/*
 * Runs HPOSCheck\HPOSCheck.exe under the Resources path with the given arguments and returns its
 * exit code.
 */
using System.IO;

namespace LorraRex
{
    class HPOSCheckCommand : ICommand
    {
        public int Execute(string parameter)
        {
            return ProcessUtil.RunProcess(
                Path.Combine(PathUtil.ResourcesPath, @"HPOSCheck\HPOSCheck.exe"),
                parameter, false, 0, true);
        }
    }
}
