/*
 * Applies a .NET Remoting configuration file at most once per application type name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting;

namespace SelleNia
{
    public class CRemoting
    {
        private static List<string> configuredApps = new List<string>();

        public static void Init(object app)
        {
            string config = app.GetType().Name;
            if (!configuredApps.Contains(config))
            {
                // The path is BaseDirectory plus the type's short name plus .exe.config; for
                // example, an app of type Server reads Server.exe.config.
                RemotingConfiguration.Configure(AppDomain.CurrentDomain.BaseDirectory + config + ".exe.config", false);

                // The name is recorded only after Configure returns, so a call that throws is
                // tried again on the next Init.
                configuredApps.Add(config);
            }
        }
    }
}
