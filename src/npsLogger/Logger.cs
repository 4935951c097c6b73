using System;
using System.Diagnostics;

namespace npsLogger
{
    /// <summary>
    /// The controller's trace log: each line goes to the debug trace listeners with its time.
    /// </summary>
    public static class Logger
    {
        public static void Tracer_Log(string strTrace)
        {
            Trace.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + strTrace);
        }
    }
}
