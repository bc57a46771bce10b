/*
 * Runs HPDIA.exe from the Modules path under Program Files and returns the tool's exit code.
 */
using System.IO;

namespace LorraRex
{
    class HPDIACommand : ICommand
    {
        public int Execute(string parameter)
        {
            return ProcessUtil.RunProcess(
                Path.Combine(PathUtil.ModulesPath, @"HPDIA.exe"),
                parameter, false, 0, true);
        }
    }
}
