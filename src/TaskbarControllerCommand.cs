/*
 * Runs TaskbarController.exe from the framework folder under Program Files and returns its exit
 * code.
 */
using System.IO;

namespace LorraRex
{
    class TaskbarControllerCommand : ICommand
    {
        public int Execute(string parameter)
        {
            return ProcessUtil.RunProcess(
                Path.Combine(PathUtil.SupportFrameworkPath, @"TaskbarController.exe"),
                parameter, false, 0, true);
        }
    }
}
