/*
 * Switches the calling thread to a Windows account read from the parameters controller for as long
 * as the object lives, and switches back in Dispose. The constructor logs on with LogonUser,
 * impersonates the resulting identity and keeps only the impersonation context. Every failure is
 * logged and leaves the thread on its own account.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Principal;
using SelleNia;
using TWS_Constants;
using TWS_Logger;

namespace TWS_Shared
{
    /// <summary>
    /// Runs the code of a using block under the local administrator account stored by
    /// SetLocalAdminUser (install parameters LocalAdminUser, LocalAdminDomain, LocalAdminPassword).
    /// Without such an account, or when its logon fails, the block runs under the current account.
    /// </summary>
    public class CImpersonationHandler : IDisposable
    {
        /// <summary>
        /// Logon type and provider values passed to LogonUser.
        /// </summary>
        private const int LOGON32_LOGON_INTERACTIVE = 2;
        private const int LOGON32_PROVIDER_DEFAULT = 0;

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(string username, string domain, string password, int logonType, int logonProvider, out IntPtr token);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        private WindowsImpersonationContext m_context;

        public CImpersonationHandler()
        {
            try
            {
                string username = CContext.Controllers.Parameters.GetValue(EUser.LocalAdminUser.ToString(), "");
                // With no configured user name there is no impersonation at all, and Dispose then
                // has nothing to undo.
                if (string.IsNullOrEmpty(username))
                    return;
                string domain = CContext.Controllers.Parameters.GetValue(EUser.LocalAdminDomain.ToString(), "");
                string password = CContext.Controllers.Parameters.GetValue(EUser.LocalAdminPassword.ToString(), "");

                IntPtr token;
                if (!LogonUser(username, domain, password, LOGON32_LOGON_INTERACTIVE, LOGON32_PROVIDER_DEFAULT, out token))
                {
                    CLogger.Error("CImpersonationHandler: logon of {0}\\{1} failed ({2})", domain, username, Marshal.GetLastWin32Error());
                    return;
                }
                try
                {
                    using (WindowsIdentity identity = new WindowsIdentity(token))
                    {
                        m_context = identity.Impersonate();
                    }
                }
                finally
                {
                    // The token is closed in every case after the attempt, once the identity has
                    // been built from it.
                    CloseHandle(token);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        public void Dispose()
        {
            // m_context is cleared after Undo, so a second Dispose does nothing.
            if (m_context != null)
            {
                m_context.Undo();
                m_context.Dispose();
                m_context = null;
            }
        }
    }
}
