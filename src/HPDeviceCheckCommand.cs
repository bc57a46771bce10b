/*
 * Runs HPDeviceCheck\HPDeviceCheck.exe under the Modules path with the given arguments and returns
 * its exit code.
 */
using System.IO;

namespace LorraRex
{
    class HPDeviceCheckCommand : ICommand
    {
        public int Execute(string parameter)
        {
            return ProcessUtil.RunProcess(
                Path.Combine(PathUtil.ModulesPath, @"HPDeviceCheck\HPDeviceCheck.exe"),
                parameter, false, 0, true);
        }
    }
}
