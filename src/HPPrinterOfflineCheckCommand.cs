/*
 * Runs HPPrinterOfflineCheck\HPPrinterOfflineCheck.exe under the Resources path with the given
 * arguments and returns its exit code.
 */
using System.IO;

namespace LorraRex
{
    class HPPrinterOfflineCheckCommand : ICommand
    {
        public int Execute(string parameter)
        {
            return ProcessUtil.RunProcess(Path.Combine(PathUtil.ResourcesPath, @"HPPrinterOfflineCheck\HPPrinterOfflineCheck.exe"),
                parameter, false, 0, true);
        }
    }
}
