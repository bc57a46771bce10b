/*
 * Runs BingPopup\BingPopup.exe under the Resources path with the given arguments and returns its
 * exit code.
 */
using System.IO;

namespace LorraRex
{
    class BingPopupCommand : ICommand
    {
        public int Execute(string parameter)
        {
            return ProcessUtil.RunProcess(
                Path.Combine(PathUtil.ResourcesPath, @"BingPopup\BingPopup.exe"),
                parameter, false, 0, true);
        }
    }
}
