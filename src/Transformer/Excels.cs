/*
 * Terminates every running process named EXCEL and counts how many were killed. The Obsolete error
 * flag makes any call to KillAll fail to compile.
 */
#region

using System;
using System.Diagnostics;
using System.Linq;

#endregion

namespace Transformer
{
    public class Excels
    {
        [Obsolete("Intended as a helper method only.", true)]
        public static int KillAll()
        {
            return Process.GetProcessesByName("EXCEL").Select(KillProcess).Sum(k => k ? 1 : 0);
        }

        private static bool KillProcess(Process proc)
        {
            using (proc)
            {
                if (!proc.HasExited)
                {
                    // A failure to kill is swallowed and counted as not killed; each Process is
                    // disposed either way.
                    try
                    {
                        proc.Kill();
                        return true;
                    }
                    catch
                    {
                    }
                }

                return false;
            }
        }
    }
}
