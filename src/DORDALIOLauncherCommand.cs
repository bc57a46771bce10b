using HP.SupportFramework.Common.Utilities;
using System.IO;

namespace LorraRex
{
    class DORDALIOLauncherCommand : ICommand
    {
        /// <summary>
        /// The power-user check applies when the first argument is exactly one of the two quoted
        /// diagnostic switches, compared without regard to case, whatever arguments follow.
        /// </summary>
        public int Execute(string parameter)
        {
            if (string.Compare(parameter.Split(' ')[0], "\"/launchhphwdiag\"", true, System.Globalization.CultureInfo.CurrentCulture) == 0
                || string.Compare(parameter.Split(' ')[0], "\"/launchhphwdiagshortdst\"", true, System.Globalization.CultureInfo.CurrentCulture) == 0)
            {
                if (SecurityUtils.IsPowerUserAccount())
                {
                    if (DebugLog.IsDebug)
                    {
                        DebugLog.LogDebugMessage("DORDALIOLauncherCommand - Execute() - Current user account is Power User. For /launchhphwdiag, return error code 21.");
                    }
                    return (int)ErrorCode.PowerUserAccount;
                }
            }
            // All other parameters go straight to the launcher.
            return ProcessUtil.RunProcess(
                Path.Combine(PathUtil.ResourcesPath, "DORDALIOLauncher.exe"),
                parameter, false, 0, true);
        }
    }
}
