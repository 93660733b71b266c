// Stand-in for the class App.Messaging.StartupNotice that an obfuscator adds to the assemblies it
// processes, which is not in the repository. It shows nothing: ShowMessageOnce returns at once.
namespace App.Messaging
{
    internal static class StartupNotice
    {
        public static void ShowMessageOnce()
        {
        }
    }
}
