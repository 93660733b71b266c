/*
 * Holds four process-wide static strings that any code can read or overwrite, each null until
 * something assigns it.
 */
using System;

namespace RaldaNo
{
    public class CAppEnvironment
    {
        public static string OS;
        public static string Version;
        public static string Process;
        public static string Memory;
    }
}
