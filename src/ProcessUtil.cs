/*
 * Starts an executable after a fixed chain of checks and maps each failure to an ErrorCode. The
 * checks run in order: the file exists, the signature check, argument validation, file-name
 * format, and then removal of a reparse-point CLR usage log for the executable. The first check
 * that fails decides the code. Each command passes a visible window, timeout 0 and shell execute,
 * so it waits for the tool and gets its exit code.
 */
using System;
using System.Diagnostics;
using System.IO;
using HP.SupportFramework.Common.Utilities;
using HP.SupportFramework.Common.Security;
using System.Security.Principal;

namespace LorraRex
{
    static class ProcessUtil
    {
        internal static int RunProcess(string path, string args = "", bool hideWindow = false, int timeout = 0, bool useShellExecute = true, string workingDirectory = "")
        {
            if (!File.Exists(path))
                return (int)ErrorCode.FileNotExist;
            if (!Validation.VerifyHPSignature(path))
                return (int)ErrorCode.InvalidSignature;
            if (!FieldValidator.IsValidCommandLineArgs(args))
            {
                if (DebugLog.IsDebug)
                {
                    DebugLog.LogDebugMessage("InvalidCommandLineArgs:" + args);
                }
                return (int)ErrorCode.InvalidParam;
            }
            if (!FileNameValidator.IsValidFileFormat(path))
            {
                if (DebugLog.IsDebug)
                {
                    DebugLog.LogDebugMessage("InvalidFilePath:" + path);
                }
                return (int)ErrorCode.InvalidFilePath;
            }
            // A link that exists but could not be removed, or a link check that fails, blocks the
            // launch.
            if (!SecurityUtils.DeleteSymbolicIfExist(path))
            {
                return (int)ErrorCode.SymbolicExistButFailedToDelete;
            }
            try
            {
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = path;
                startInfo.Arguments = args;
                startInfo.UseShellExecute = useShellExecute;
                if (!string.IsNullOrEmpty(workingDirectory))
                {
                    startInfo.WorkingDirectory = workingDirectory;
                }
                if (hideWindow)
                {
                    startInfo.CreateNoWindow = true;
                    startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                }
                using (Process p = Process.Start(startInfo))
                {
                    // Timeout 0 waits without limit and returns the child's exit code as it is.
                    if (timeout == 0)
                    {
                        p.WaitForExit();
                        return p.ExitCode;
                    }
                    else if (timeout > 0)
                    {
                        // A positive timeout is in milliseconds. If the child is still running
                        // when it expires, ProcessTimeout (15) is returned and the child is left
                        // running.
                        if (!p.WaitForExit(timeout))
                        {
                            return (int)ErrorCode.ProcessTimeout;
                        }
                        return p.ExitCode;
                    }
                    // A negative timeout starts the child and returns OK at once without waiting.
                    return (int)ErrorCode.OK;
                }
            }
            catch (Exception ex)
            {
                if (DebugLog.IsDebug)
                {
                    DebugLog.LogDebugMessage(ex.ToString());
                }
                // Any exception from starting or waiting on the child becomes ProcessStartError
                // (14).
                return (int)ErrorCode.ProcessStartError;
            }
        }
    }
}
