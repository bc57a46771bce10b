/*
 * Turns a command line into one launched tool and returns the process exit code. The first
 * argument picks an action by exact, case-sensitive match. The remaining arguments are re-quoted
 * into one string and handed to the matching ICommand, which returns either the tool's exit code
 * or an ErrorCode value. After dispatch, a reparse-point CLR usage log for this program's own
 * executable is removed if one is present.
 */
using HP.SupportFramework.Common.Utilities;
using System;
using System.IO;
using HP.SupportFramework.Common.Security;
using System.Security.Principal;

namespace LorraRex
{
    public static class CommandEntry
    {
        public static int Run(string[] args)
        {
            // Logging is initialised before anything else so that the argument count below and
            // each later message can be logged.
            DebugLog.Init("LorraRex", isLogonMode: false, consoleMode: false);
            if (DebugLog.IsDebug)
            {
                DebugLog.LogDebugMessage(args.Length.ToString());
            }

            // With no arguments nothing is launched and the cleanup at the end is skipped, so the
            // result is NoAction (101).
            if (args.Length == 0)
            {
                return (int)ErrorCode.NoAction;
            }

            // The action keeps whatever casing was given, so "/hposcheck" falls to the default
            // case.
            string action = args[0];
            string para = "";
            // Each remaining argument is wrapped in double quotes and joined by single spaces. For
            // example, args {"/HPOSCheck", "a b", "c"} give para "\"a b\" \"c\"". Quotes inside an
            // argument are not escaped; trailing backslashes are doubled so that they don't escape
            // the closing quote.
            if (args.Length > 1)
            {
                for (int i = 1; i < args.Length; i++)
                {
                    // For example, "C:\dir\" has one trailing backslash, so one more is appended
                    // and the quoted form ends in \\". The two backslashes read as one literal
                    // backslash, and the quote still closes the argument.
                    string arg = args[i] + new string('\\', args[i].Length - args[i].TrimEnd('\\').Length);
                    if (para == "")
                    {
                        para = "\"" + arg + "\"";
                    }
                    else
                    {
                        para = para + " " + "\"" + arg + "\"";
                    }
                }
            }
            if (DebugLog.IsDebug)
            {
                DebugLog.LogDebugMessage(action + " " + para);
            }
            int exitCode = 0;
            switch (action)
            {
                case "/HPAudioCheck":
                    exitCode = new HPAudioCheckCommand().Execute(para);
                    break;
                case "/HPPerformanceTuneup":
                    exitCode = new HPPerformanceTuneupCommand().Execute(para);
                    break;
                case "/HPOSCheck":
                    exitCode = new HPOSCheckCommand().Execute(para);
                    break;
                case "/DORDALIOLauncher":
                    exitCode = new DORDALIOLauncherCommand().Execute(para);
                    break;
                case "/HPNetworkCheck":
                    exitCode = new HPNetworkCheckCommand().Execute(para);
                    break;
                case "/HPPrintSpooler":
                    exitCode = new HPPrintSpoolerCommand().Execute(para);
                    break;
                case "/HPPrinterOfflineCheck":
                    exitCode = new HPPrinterOfflineCheckCommand().Execute(para);
                    break;
                case "/HPUpdate":
                    exitCode = new HPUpdateCommand().Execute(para);
                    break;
                case "/SolutionFinder":
                    exitCode = new SolutionFinderCommand().Execute(para);
                    break;
                case "/HPWarrantyChecker":
                    exitCode = new HPWarrantyCheckerCommand().Execute(para);
                    break;
                case "/BingPopup":
                    exitCode = new BingPopupCommand().Execute(para);
                    break;
                case "/HPCF":
                    exitCode = new HPCFCommand().Execute(para);
                    break;
                case "/TaskbarController":
                    exitCode = new TaskbarControllerCommand().Execute(para);
                    break;
                case "/UninstallDORDALIO":
                    exitCode = new UninstallLorraRex().Execute(para);
                    break;
                case "/PsDrLauncher":
                    exitCode = new PsDrLauncherCommand().Execute(para);
                    break;
                case "/WarrantyObjectChecker":
                    exitCode = new WarrantyObjectCheckerCommand().Execute(para);
                    break;
                case "/HPDIA":
                    exitCode = new HPDIACommand().Execute(para);
                    break;
                case "/HPWPD":
                    exitCode = new HPWPDCommand().Execute(para);
                    break;
                case "/HPDeviceCheck":
                    exitCode = new HPDeviceCheckCommand().Execute(para);
                    break;
                case "/FusionRestarter":
                    exitCode = new FusionRestarterCommand().Execute(para);
                    break;
                // An unknown action returns InvalidAction (100) without launching anything, but it
                // still passes through the cleanup below.
                default:
                    exitCode = (int)ErrorCode.InvalidAction;
                    break;
            }
            if (DebugLog.IsDebug)
            {
                DebugLog.LogDebugMessage("Exit code: " + exitCode);
            }

            // The result is ignored, so a failure to remove the log does not change the exit code.
            // FriendlyName is the executable's file name, so the CLR usage log checked is this
            // program's own.
            SecurityUtils.DeleteSymbolicIfExist(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AppDomain.CurrentDomain.FriendlyName));
            // A tool's own exit code passes through unchanged, so a value such as 13 or 100 may
            // come either from the tool or from this launcher.
            return exitCode;
        }
    }
}
