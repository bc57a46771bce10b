using System.IO;

namespace LorraRex
{
    class FusionRestarterCommand : ICommand
    {
        /// <summary>
        /// The tool path comes from the current directory with GARRIRACopy replaced.
        /// </summary>
        public int Execute(string parameter)
        {
            return ProcessUtil.RunProcess(
                Path.Combine(PathUtil.DORDALIOUwpResourcesPath, @"FusionRestarter.exe"),
                parameter, false, 0, true);
        }
    }
}
