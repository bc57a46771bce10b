/*
 * Finds reparse points at the CLR usage-log paths of an executable and removes them, and tells
 * whether the current user is a Power User. ProcessUtil calls DeleteSymbolicIfExist before each
 * launch and turns a false result into SymbolicExistButFailedToDelete. CommandEntry calls it for
 * the program's own file and ignores the result. IsPowerUserAccount gates HPUpdateCommand and, for
 * certain switches, DORDALIOLauncherCommand. Both methods log failures only when debug logging is
 * on.
 */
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
        /// "HPOSCheck.exe.log", in both the CLR_v4.0_32 and the CLR_v4.0 folder. Returns false when
        /// a reparse-point log remains after a delete attempt, or when the delete or the check
        /// throws.
        /// </summary>
        internal static bool DeleteSymbolicIfExist(string exeFullPath)
        {
            try
            {
                string logFileName = Path.GetFileName(exeFullPath) + ".log";

                // The log folder is taken from the user's local application data, for example
                // ...\Microsoft\CLR_v4.0_32\UsageLogs\HPOSCheck.exe.log. A regular file there is
                // left in place.
                string logFileFullPath32 = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Microsoft\\CLR_v4.0_32\\UsageLogs", logFileName);
                if (DebugLog.IsDebug)
                {
                    DebugLog.LogDebugMessage("ProcessUtil - DeleteSymbolicIfExist() - logFileFullPath32: " + logFileFullPath32);
                }
                if (File.Exists(logFileFullPath32))
                {
                    if (IsSymbolic(logFileFullPath32))
                    {
                        try
                        {
                            File.Delete(logFileFullPath32);
                            // Only a reparse point still present after the delete fails. If the
                            // path is gone or is now a plain file, the check moves on to the
                            // second folder.
                            if (File.Exists(logFileFullPath32) && IsSymbolic(logFileFullPath32))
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

                string logFileFullPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Microsoft\\CLR_v4.0\\UsageLogs", logFileName);
                if (DebugLog.IsDebug)
                {
                    DebugLog.LogDebugMessage("ProcessUtil - DeleteSymbolicIfExist() - logFileFullPath: " + logFileFullPath);
                }
                // The same check for the CLR_v4.0 folder, reached only when the first folder
                // passed.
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
                return false;
            }

            // True means neither folder holds a reparse-point log, including the case where
            // neither log exists.
            return true;
        }

        private static bool IsSymbolic(string path)
        {
            FileInfo pathInfo = new FileInfo(path);
            // Any reparse-point attribute counts, not only a symbolic link.
            bool isSymbolic = pathInfo.Attributes.HasFlag(FileAttributes.ReparsePoint);
            if (DebugLog.IsDebug)
            {
                DebugLog.LogDebugMessage("ProcessUtil - IsSymbolic() - " + path + " ? " + isSymbolic);
            }
            return isSymbolic;
        }
        internal static bool IsPowerUserAccount()
        {
            try
            {
                WindowsIdentity identity = WindowsIdentity.GetCurrent();
                WindowsPrincipal principal = new WindowsPrincipal(identity);
                // Checks the current token for the built-in Power Users group.
                return principal.IsInRole(WindowsBuiltInRole.PowerUser);
            }
            catch (Exception ex)
            {
                if (DebugLog.IsDebug)
                {
                    DebugLog.LogDebugMessage("SecurityUtils - IsPowerUserAccount() - Exception: " + ex.Message);
                }
            }
            // Any failure reading the identity falls through to false, so callers go ahead with
            // the launch.
            return false;
        }
    }
}
