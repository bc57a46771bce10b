/*
 * Runs HPPerformanceTuneup\HPPerformanceTuneup.exe under the Resources path with the given
 * arguments and returns its exit code.
 */
using System.IO;

namespace LorraRex
{
    class HPPerformanceTuneupCommand : ICommand
    {
        public int Execute(string parameter)
        {
            return ProcessUtil.RunProcess(
                Path.Combine(PathUtil.ResourcesPath, @"HPPerformanceTuneup\HPPerformanceTuneup.exe"),
                parameter, false, 0, true);
        }
    }
}
