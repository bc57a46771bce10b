// Stand-in for the HP Support Framework library, which can't be had: the command-line check.
using System.Linq;

namespace HP.SupportFramework.Common.Security
{
    public static class FieldValidator
    {
        /// <summary>
        /// Refuses control characters, the shell characters &amp; | &lt; &gt; ^, and an odd number of
        /// double quotes, so that no argument closes its own quotes or chains another command.
        /// </summary>
        public static bool IsValidCommandLineArgs(string args)
        {
            if (args.Any(c => char.IsControl(c) || "&|<>^".IndexOf(c) >= 0))
                return false;
            return args.Count(c => c == '"') % 2 == 0;
        }
    }
}
