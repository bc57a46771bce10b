/*
 * Refuses with PowerUserAccount (21) when the current user is in the Power Users group. Otherwise
 * it runs HPUpdate\HPUpdate.exe relative to the cached current directory and returns its exit
 * code. A failed group check counts as not a Power User, so the launch goes ahead.
 */
using HP.SupportFramework.Common.Utilities;
using System.IO;

namespace LorraRex
{
    class HPUpdateCommand : ICommand
    {
        public int Execute(string parameter)
        {
            if (SecurityUtils.IsPowerUserAccount())
            {
                if (DebugLog.IsDebug)
                {
                    DebugLog.LogDebugMessage("HPUpdateCommand - Execute() - Current user account is Power User. Return error code 21.");
                }
                return (int)ErrorCode.PowerUserAccount;
            }

            return ProcessUtil.RunProcess(
                Path.Combine(PathUtil.AppResourcesPath, @"HPUpdate\HPUpdate.exe"),
                parameter, false, 0, true);
        }
    }
}
