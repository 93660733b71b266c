/*
 * Runs the periodic licence check and reads the licence counts granted by the dongle. Start blocks
 * its caller in a loop that runs CLicencesManager.Clean once a minute. When Clean reports a
 * mismatch, the loop signals the update controller. The loop runs until Stop clears the run flag
 * or an exception ends it. GetAvailableLicences returns one granted count per entry of
 * CLicencesManager.LicencedApplications; CLicencesManager pairs this array with its used counts.
 */
namespace TWS_SecurityController
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Management;
    using System.Security.Cryptography;
    using System.Threading;
    using DongleLicensing;
    using Records;
    using TWS_Constants;
    using SelleNia;
    using TWS_Database;
    using TWS_Logger;
    using System.Runtime.CompilerServices;

    public class CSecurityManagerSvc : MarshalByRefObject
    {
        private CUsersLicencesManager m_Users;
        private CLicencesManager m_Licences;
        /// <summary>
        /// Loop flag for Start, cleared by Stop or by a failure.
        /// </summary>
        private bool m_Run = false;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CSecurityManagerSvc()
        {
            m_Users = CUsersLicencesManager.Instance;
            m_Licences = CLicencesManager.Instance;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
            try
            {
                m_Run = true;

                LicenseManager.Initialize();
                while (m_Run)
                {
                    // Clean returns 0 when usage fits, the mismatch code when it does not, and -1
                    // when it fails; only the mismatch code triggers the signal.
                    if (m_Licences.Clean() == (int)EStatus.Error_LicencesMismatch)
                    {
                        CContext.Controllers.Update.SignalUpdate(EUpdateWhat.SecurityController);
                    }

                    // Stop takes effect only after the current sleep, so up to a minute later.
                    Thread.Sleep(60000);
                }
            }
            catch (Exception _err)
            {
                CLogger.Error(_err);
                m_Run = false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Stop()
        {
            m_Run = false;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int RemotingTest()
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int[] GetAvailableLicences()
        {
            try
            {
                // Starts with one zero per licensed application, so applications absent from the
                // dongle report 0 granted.
                List<int> _applicationList = new List<int>();

                for (int _i = 0; _i < m_Licences.LicencedApplications.Count; _i++)
                {
                    _applicationList.Add(0);
                }

                try
                {
                    // Each dongle entry whose Label is a licensed short name sets that position to
                    // its Order value. For example, a Monitoring entry with Order 10 sets index 2
                    // to 10. A repeated label keeps the last value.
                    foreach (LicenceEntry _licence in LicenseManager.BuildDongleSummaries())
                    {
                        if (m_Licences.LicencedApplications.Contains(_licence.Label))
                        {
                            _applicationList[m_Licences.LicencedApplications.IndexOf(_licence.Label)] = _licence.Order;
                        }
                    }
                }
                catch (Exception _err)
                {
                    // A dongle failure is only logged; the zeros and any values already set are
                    // still returned.
                    CLogger.Error(_err, @"Problem to check dongle", new string[0]);
                }

                return _applicationList.ToArray();
            }
            catch (Exception _err)
            {
                CLogger.Error(_err);
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetDongleIdent()
        {
            try
            {
                return LicenseManager.ResolveSerial();
            }
            catch (Exception _err)
            {
                CLogger.Error(_err);
                return "";
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int SaveLicenceFile(string content)
        {
            try
            {
                string licenceFilePath = CContext.ConfigPath + System.IO.Path.DirectorySeparatorChar + CSecurityService.LicenceFileName;
                System.IO.StreamWriter _writer = System.IO.File.CreateText(licenceFilePath);
                _writer.Write(content);
                _writer.Close();
                LicenseManager.Initialize();

                // Returns EStatus.OK on success and -1 on failure, unlike the controller's
                // version, which returns 0 and EStatus.Error.
                return (int) EStatus.OK;
            }
            catch (Exception _err)
            {
                CLogger.Error(_err);
                return -1;
            }
        }
    }
}
