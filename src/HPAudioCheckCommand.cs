/*
 * Runs HPAudioCheck\HPAudioCheck.exe under the Resources path with the given arguments and returns
 * its exit code.
 */
using System.IO;

namespace LorraRex
{
    class HPAudioCheckCommand : ICommand
    {
        public int Execute(string parameter)
        {
            return ProcessUtil.RunProcess(
                Path.Combine(PathUtil.ResourcesPath, @"HPAudioCheck\HPAudioCheck.exe"),
                parameter, false, 0, true);
        }
    }
}
