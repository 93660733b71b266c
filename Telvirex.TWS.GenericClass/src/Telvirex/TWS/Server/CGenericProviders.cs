/*
 * Scans the array linearly for the first provider whose m_pbxLink Guid equals the given guid and
 * returns null if none matches.
 */
using System;
using System.Runtime.CompilerServices;
using Telvirex.TWS.GenericClass;
using TWS_Sockets;
using TWS_Constants;
using SelleNia;
using TWS_Database;
using TWS_Logger;

namespace Telvirex.TWS.Server
{
    public class CGenericProviders
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CGenericProvider getGenericProviderByGuid(CGenericProvider[] genericProviders, string guid)
        {
            for (int i = 0; i < genericProviders.Length; i++)
            {
                var cp = genericProviders[i];
                // Ordinal, case-sensitive comparison; a null element or link throws.
                if (cp.m_pbxLink.Guid == guid)
                {
                    return cp;
                }
            }
            return null;
        }
    }
}
