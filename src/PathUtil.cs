/*
 * Resolves the folders from which commands start their tools. Three fixed paths are built once
 * under Program Files. The others are computed on first read from the process's current directory
 * and then cached, so a later change of current directory does not move them. Is64BitSystem is
 * evaluated again on every read.
 */
using System;
using System.IO;


namespace LorraRex
{
    class PathUtil
    {
        internal static readonly string ResourcesPath = Path.Combine(ProgramFilesPath, "HP\\HP Support Framework\\Resources");
        internal static readonly string SupportFrameworkPath = Path.Combine(ProgramFilesPath, "HP\\HP Support Framework");
        internal static readonly string ModulesPath = Path.Combine(ProgramFilesPath, "HP\\HP Support Framework\\Modules");

        private static string m_progFilesPath = null;
        internal static string ProgramFilesPath
        {
            get
            {
                if (null == m_progFilesPath)
                {
                    m_progFilesPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                    // On a 64-bit system the folder is forced to the x86 one, so "C:\Program
                    // Files" becomes "C:\Program Files (x86)", while a path already ending in
                    // "(x86)" is kept as it is.
                    if (Is64BitSystem)
                    {
                        if (!m_progFilesPath.EndsWith("(x86)"))
                            m_progFilesPath += " (x86)";
                    }
                }
                return m_progFilesPath;
            }
        }

        private static string m_dordalioUwpResourcesPath = null;
        internal static string DORDALIOUwpResourcesPath
        {
            get
            {
                if (null == m_dordalioUwpResourcesPath)
                {
                    // Every occurrence of GARRIRACopy in the path is replaced, not only the last
                    // segment.
                    m_dordalioUwpResourcesPath = Environment.CurrentDirectory.Replace("GARRIRACopy", "GARRIRA");
                }
                return m_dordalioUwpResourcesPath;
            }
        }

        private static string m_dordalioUwpGARRIRACopyPath = null;
        internal static string DORDALIOUwpGARRIRACopyPath
        {
            get
            {
                if (null == m_dordalioUwpGARRIRACopyPath)
                {
                    // Parent of the current directory; for example, C:\a\b gives C:\a.
                    m_dordalioUwpGARRIRACopyPath = Directory.GetParent(Environment.CurrentDirectory).FullName;
                }
                return m_dordalioUwpGARRIRACopyPath;
            }
        }

        private static string m_appResourcesPath = null;
        internal static string AppResourcesPath
        {
            get
            {
                if (null == m_appResourcesPath)
                {
                    m_appResourcesPath = Environment.CurrentDirectory;
                }
                return m_appResourcesPath;
            }
        }


        internal static bool Is64BitSystem
        {
            // Probes for notepad.exe in the syswow64 folder on the system drive; for example, a
            // SystemDirectory of C:\Windows\system32 gives C:\Windows\syswow64\notepad.exe.
            get { return Environment.SystemDirectory != "" && File.Exists(Path.GetPathRoot(Environment.SystemDirectory) + @"Windows\syswow64\notepad.exe"); }
        }
    }
}
