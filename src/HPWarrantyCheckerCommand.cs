/*
 * Runs HPWarrantyCheck\HPWarrantyChecker.exe under the Resources path; the folder name differs
 * from the file name.
 */
using System.IO;

namespace LorraRex
{
    class HPWarrantyCheckerCommand : ICommand
    {
        public int Execute(string parameter)
        {
            return ProcessUtil.RunProcess(
                Path.Combine(PathUtil.ResourcesPath, @"HPWarrantyCheck\HPWarrantyChecker.exe"),
                parameter, false, 0, true);
        }
    }
}
