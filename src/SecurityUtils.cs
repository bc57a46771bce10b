using HP.SupportFramework.Common.Utilities;
using System;
using System.IO;
using System.Security.Principal;

namespace LorraRex
{
    class SecurityUtils
    {
        /// <summary>
        /// Checks the CLR usage log named "&lt;exe file name&gt;.log", for example
        /// "HPOSCheck.exe.log". Returns false only when a reparse-point log remains after a delete
        /// attempt, or when the delete throws. Any other exception is logged and treated as
        /// success.
        /// </summary>
        internal static bool DeleteSymbolicIfExist(string exeFullPath)
        {
            try
            {
                string logFileName = Path.GetFileName(exeFullPath) + ".log";

                string logFileFullPath32 = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Microsoft\\CLR_v4.0_32\\UsageLogs", logFileName);
                if (DebugLog.IsDebug)
                {
                    DebugLog.LogDebugMessage("ProcessUtil - DeleteSymbolicIfExist() - logFileFullPath32: " + logFileFullPath32);
                }
                // If the 32-bit log exists, its result is returned immediately and the CLR_v4.0
                // log is never checked.
                if (File.Exists(logFileFullPath32))
                {
                    if (IsSymbolic(logFileFullPath32))
                    {
                        try
                        {
                            File.Delete(logFileFullPath32);
                            // A reparse point that still exists after the delete counts as a
                            // failure.
                            if (File.Exists(logFileFullPath32) && IsSymbolic(logFileFullPath32))
                            {
                                return false;
                            }
                            else
                            {
                                return true;
                            }

                        }
                        catch (Exception ex)
                        {
                            if (DebugLog.IsDebug)
                            {
                                DebugLog.LogDebugMessage("ProcessUtil - DeleteSymbolicIfExist() - File.Delete() throw exception: " + ex.Message);
                            }
                            return false;
                        }
                    }
                    else
                    {
                        // A regular file in this location counts as success and ends the check.
                        return true;
                    }
                }

                string logFileFullPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Microsoft\\CLR_v4.0\\UsageLogs", logFileName);
                if (DebugLog.IsDebug)
                {
                    DebugLog.LogDebugMessage("ProcessUtil - DeleteSymbolicIfExist() - logFileFullPath: " + logFileFullPath);
                }
                // The CLR_v4.0 log is checked only when no 32-bit log exists.
                if (File.Exists(logFileFullPath) && IsSymbolic(logFileFullPath))
                {
                    try
                    {
                        File.Delete(logFileFullPath);
                        if (File.Exists(logFileFullPath) && IsSymbolic(logFileFullPath))
                        {
                            return false;
                        }
                    }
                    catch (Exception ex)
                    {
                        if (DebugLog.IsDebug)
                        {
                            DebugLog.LogDebugMessage("ProcessUtil - DeleteSymbolicIfExist() - File.Delete() throw exception: " + ex.Message);
                        }
                        return false;
                    }
                }
                
            }
            catch (Exception ex)
            {
                if (DebugLog.IsDebug)
                {
                    DebugLog.LogDebugMessage("ProcessUtil - DeleteSymbolicIfExist() - Exception: " + ex.Message);
                }
            }

            return true;
        }

        /// <summary>
        /// Any reparse point counts here, junctions included, not only symbolic links.
        /// </summary>
        private static bool IsSymbolic(string path)
        {
            FileInfo pathInfo = new FileInfo(path);
            bool isSymbolic = pathInfo.Attributes.HasFlag(FileAttributes.ReparsePoint);
            if (DebugLog.IsDebug)
            {
                DebugLog.LogDebugMessage("ProcessUtil - IsSymbolic() - " + path + " ? " + isSymbolic);
            }
            return isSymbolic;
        }
        /// <summary>
        /// Returns false when the role lookup throws, so the power-user block is skipped.
        /// </summary>
        internal static bool IsPowerUserAccount()
        {
            try
            {
                WindowsIdentity identity = WindowsIdentity.GetCurrent();
                WindowsPrincipal principal = new WindowsPrincipal(identity);
                bool isPowerUser = principal.IsInRole(WindowsBuiltInRole.PowerUser);
                return isPowerUser;
            }
            catch (Exception ex)
            {
                if (DebugLog.IsDebug)
                {
                    DebugLog.LogDebugMessage("SecurityUtils - IsPowerUserAccount() - Exception: " + ex.Message);
                }
            }
            return false;
        }
    }
}
