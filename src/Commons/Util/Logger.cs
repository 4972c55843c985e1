/*
 * Writes error messages as lines to the standard error stream.
 */
using System;

namespace Commons.Util
{
    public static class Logger
    {
        public static void error(string message)
        {
            Console.Error.WriteLine(message);
        }
    }
}
