using System.IO;

namespace LorraRex
{
    class WarrantyObjectCheckerCommand : ICommand
    {
        /// <summary>
        /// The tool path comes from the current directory with GARRIRACopy replaced.
        /// </summary>
        public int Execute(string parameter)
        {
            return ProcessUtil.RunProcess(
                Path.Combine(PathUtil.DORDALIOUwpResourcesPath, @"WarrantyObjectChecker.exe"),
                parameter, false, 0, true);
        }
    }
}
