/*
 * Runs HPWPD.exe from the Modules path under Program Files and returns the tool's exit code.
 */
using System.IO;

namespace LorraRex
{
    class HPWPDCommand : ICommand
    {
        public int Execute(string parameter)
        {
            return ProcessUtil.RunProcess(
                Path.Combine(PathUtil.ModulesPath, @"HPWPD.exe"),
                parameter, false, 0, true);
        }
    }
}
