// Stand-in for the HP Support Framework library, which can't be had: the executable path check.
using System;
using System.Linq;

namespace HP.SupportFramework.Common.Security
{
    public static class FileNameValidator
    {
        /// <summary>
        /// A non-empty path without control characters or any of &lt; &gt; " | ? *, ending in ".exe".
        /// </summary>
        public static bool IsValidFileFormat(string path)
        {
            if (string.IsNullOrEmpty(path) || path.Any(c => char.IsControl(c) || "<>\"|?*".IndexOf(c) >= 0))
                return false;
            return path.EndsWith(".exe", StringComparison.OrdinalIgnoreCase);
        }
    }
}
