/*
 * Runs UninstallDORDALIO.exe from one of two folders, chosen by the account the process runs
 * under. It returns the tool's exit code or a launch ErrorCode.
 */
using HP.SupportFramework.Common.Utilities;
using System;
using System.IO;
using System.Security.Principal;

namespace LorraRex
{
    class UninstallLorraRex : ICommand
    {
        public int Execute(string parameter)
        {
            // Under the SYSTEM account the tool comes from the parent of the current directory;
            // any other account uses the framework folder under Program Files.
            if (IsRunningAsSYSTEMAccount())
            {
                return ProcessUtil.RunProcess(
                    Path.Combine(PathUtil.DORDALIOUwpGARRIRACopyPath, "UninstallDORDALIO.exe"),
                    parameter, false, 0, true);
            }
            else
            {
                return ProcessUtil.RunProcess(
                    Path.Combine(PathUtil.SupportFrameworkPath, "UninstallDORDALIO.exe"),
                    parameter, false, 0, true);
            }
        }

        private bool IsRunningAsSYSTEMAccount()
        {
            bool bIsRunningAsSYSTEMAccount = false;
            try
            {
                using (WindowsIdentity currentIdentity = WindowsIdentity.GetCurrent())
                {
                    bIsRunningAsSYSTEMAccount = currentIdentity.IsSystem;
                }
            }
            catch (Exception ex)
            {
                if (DebugLog.IsDebug)
                {
                    DebugLog.LogDebugMessage("UninstallLorraRex - IsRunningAsSYSTEMAccount() - Exception: " + ex.Message);
                }
            }
            // Stays false if the identity can't be read, which selects the Program Files copy.
            return bIsRunningAsSYSTEMAccount;
        }
    }
}
