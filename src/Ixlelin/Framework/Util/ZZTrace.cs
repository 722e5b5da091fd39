/*
 * Writes timestamped lines to standard error: Debug only while the static IXLELIN_DEBUG_LOG flag
 * is true, Error every time. The flag is shared by the whole process and starts false.
 */
using System;

namespace Ixlelin.Framework.Util
{
    public class ZZTrace
    {
        public static bool IXLELIN_DEBUG_LOG = false;

        public static void Debug(string cFileName, string cMessage)
        {
            if (IXLELIN_DEBUG_LOG)
            {
                Console.Error.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " DEBUG " + cFileName + ": " + cMessage);
            }
        }

        public static void Error(string cFileName, object objMessage)
        {
            Console.Error.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " ERROR " + cFileName + ": " + objMessage);
        }
    }
}
