using System.IO;

namespace LorraRex
{
    class PsDrLauncherCommand : ICommand
    {
        /// <summary>
        /// The tool path comes from the current directory with GARRIRACopy replaced.
        /// </summary>
        public int Execute(string parameter)
        {
            return ProcessUtil.RunProcess(
                Path.Combine(PathUtil.DORDALIOUwpResourcesPath, @"PsDrLauncher.exe"),
                parameter, false, 0, true);
        }
    }
}
