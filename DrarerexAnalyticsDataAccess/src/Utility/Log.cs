using System;
using System.Diagnostics;

namespace DRAREREX.Utility.Logging
{
    /// <summary>
    /// Writes through System.Diagnostics.Trace, so the listeners in the program's config decide
    /// where the lines go. A message without arguments is written as it is.
    /// </summary>
    public static class Log
    {
        public static void Debug(string format, params object[] args)
        {
            write("DEBUG", format, args);
        }

        public static void Info(string format, params object[] args)
        {
            write("INFO", format, args);
        }

        public static void Error(string format, params object[] args)
        {
            write("ERROR", format, args);
        }

        public static void Error(Exception ex, string format, params object[] args)
        {
            write("ERROR", format, args, ex);
        }

        private static void write(string level, string format, object[] args, Exception ex = null)
        {
            string message = args == null || args.Length == 0 ? format : string.Format(format, args);
            if (ex != null)
                message += Environment.NewLine + ex;
            Trace.WriteLine(string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2}", DateTime.Now, level, message));
        }
    }
}
