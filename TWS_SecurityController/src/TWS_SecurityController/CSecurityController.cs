/*
 * Exposes the security operations to remoting clients. Group, user and application membership
 * calls are handed straight to the shared CUsersLicencesManager. Channel counts, the dongle serial
 * and licence file handling go to the static channel manager and LicenseManager. GetLicencesStatus
 * merges the per-application counts from CLicencesManager with a validity message read from the
 * licence file on disk. The methods wrapping LicenseManager, the channel counts and the licence
 * file log exceptions and return a fallback value, while the membership calls let exceptions
 * through.
 */
namespace TWS_SecurityController
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading.Tasks;
    using System.Xml;
    using DongleLicensing;
    using TWS_Constants;
    using SelleNia;
    using TWS_Database;
    using TWS_Dongle;
    using TWS_Interfaces;
    using TWS_Logger;

    using System.Globalization;
    using System.Threading;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Deriving from MarshalByRefObject lets remoting clients call this instance by reference
    /// instead of receiving a copy.
    /// </summary>
    public class CSecurityController : MarshalByRefObject, ISecurityController
    {
        private CUsersLicencesManager m_Users;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CSecurityController()
        {
            // Uses the process-wide singleton, the same one CSecurityManagerSvc takes in its
            // constructor.
            m_Users = CUsersLicencesManager.Instance;
            try
            {
                // Locking on the type serialises LicenseManager initialization when several
                // controllers are created at once. A failure is only logged, and the controller is
                // still returned for the delegating calls.
                lock (typeof(CSecurityController))
                {
                    LicenseManager.Initialize();
                }
            }
            catch (Exception _err)
            {
                CLogger.Error(_err);
            }
         }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanAddUsersToGroup(string[] guidsUsers, string guidGroup)
        {
            return m_Users.CanAddUsersToGroup(guidsUsers, guidGroup); ;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanAddSomeonesToApplication(string[] guidsSomeones, string guidApplication)
        {
            return m_Users.CanAddSomeonesToApplication(guidsSomeones, guidApplication);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveUsersFromGroup(string[] guidsUsers, string guidGroup)
        {
            m_Users.RemoveUsersFromGroup(guidsUsers, guidGroup);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveSomeonesFromApplication(string[] guidsSomeones, string guidApplication)
        {
            m_Users.RemoveSomeonesFromApplication(guidsSomeones, guidApplication);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteGroups(string[] guidsGroups)
        {
            m_Users.DeleteGroups(guidsGroups);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] DropUnauthorizedApplications(string guidUser, string[] guidsApplications)
        {
           return m_Users.DropUnauthorizedApplications(guidUser, guidsApplications);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetFreeAudioChannelLicences()
        {
            try
            {
                return (CChannelLicencesManager.GetAudioChannelFreeCount());
            }
            catch (Exception _err)
            {
                CLogger.Error(_err);
                // Failure is reported through the same int as the count, as the value cast from
                // EStatus.Error.
                return (int)EStatus.Error;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetFreeVideoChannelLicences()
        {
            try
            {
                return (CChannelLicencesManager.GetVideoChannelFreeCount());
            }
            catch (Exception _err)
            {
                CLogger.Error(_err);
                return (int)EStatus.Error;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int RemotingTest()
        {
            // Returns 0 without doing any work, so a successful call only shows that the object
            // can be reached.
            return 0;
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
                // Returns null on failure, whereas CSecurityManagerSvc.GetDongleIdent returns an
                // empty string.
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CLicenceInfos[] GetLicencesStatus()
        {
            try
            {
                // A null result here makes the List constructor below throw, so the method returns
                // null.
                CLicenceInfos[] _systemLicencesInfo = CLicencesManager.Instance.GetLicencesStatus();

                string licenceFilePath = CContext.ConfigPath + Path.DirectorySeparatorChar + CSecurityService.LicenceFileName;
                // A missing or unreadable licence file throws, and the whole call returns null,
                // application counts included.
                using (XmlTextReader _reader = new XmlTextReader(licenceFilePath))
                {
                    _reader.DtdProcessing = DtdProcessing.Ignore;
                    // Only the first ValidUntil element in document order is used.
                    bool _found = _reader.ReadToFollowing(@"ValidUntil");
                    var _systemLicences = new List<CLicenceInfos>(_systemLicencesInfo);
                    string _message = string.Empty;

                    bool _isFrench = CultureInfo.InstalledUICulture.TwoLetterISOLanguageName.ToLower() == "fr";
                    // Sets the calling thread's culture and leaves it set. The date text below and
                    // any later formatting on this thread therefore use the installed UI culture.
                    Thread.CurrentThread.CurrentCulture = CultureInfo.InstalledUICulture;
                    if (_found)
                    {
                        DateTime _validUntilDate;
                        // The date is parsed with the installed UI culture. A file whose date text
                        // that culture cannot parse yields the unsupported-language message
                        // instead of a validity message.
                        if (DateTime.TryParse(_reader.ReadElementContentAsString(), CultureInfo.CreateSpecificCulture(CultureInfo.InstalledUICulture.Name),
                                              DateTimeStyles.None, out _validUntilDate))
                        {
                            if (_validUntilDate < DateTime.Now)
                            {
                                _message = _isFrench ? String.Format("Licence expirée depuis le {0}", _validUntilDate.ToString("dddd dd MMMM yyyy HH:mm:ss"))
                                                     : String.Format("Licence expired since {0}", _validUntilDate.ToString("dddd dd MMMM yyyy HH:mm:ss"));
                            }
                            else
                            {
                                _message = _isFrench ? String.Format("Licence valable jusqu'au {0}", _validUntilDate.ToString("dddd dd MMMM yyyy HH:mm:ss"))
                                                     : String.Format("Licence valid until {0}", _validUntilDate.ToString("dddd dd MMMM yyyy HH:mm:ss"));
                            }

                        }
                        else
                        {
                            _message = _isFrench ? String.Format("Langue non supportée {0}", CultureInfo.InstalledUICulture.EnglishName)
                                                 : String.Format("Unsupported language {0}", CultureInfo.InstalledUICulture.EnglishName);
                        }
                    }
                    else
                    {
                        _message = _isFrench ? "Date de validité de la licence introuvable"
                                             : "Licence validity date not found";
                    }

                    // Appended after the application entries as an extra record. Application holds
                    // the marker ValidUntil and ApplicationName carries the message, with no
                    // counts set.
                    _systemLicences.Add(new CLicenceInfos()
                                                {
                                                    Application = @"ValidUntil",
                                                    ApplicationName = _message
                                                });

                    _systemLicencesInfo = _systemLicences.ToArray();
                }
                
                return _systemLicencesInfo;
            }
            catch (Exception _err)
            {
                CLogger.Error(_err);
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int SaveLicenceFile(string content)
        {
            try
            {
                string licenceFilePath = CContext.ConfigPath + System.IO.Path.DirectorySeparatorChar + CSecurityService.LicenceFileName;
                // CreateText replaces any existing licence file.
                System.IO.StreamWriter _writer = System.IO.File.CreateText(licenceFilePath);
                _writer.Write(content);
                _writer.Close();
                // Reinitializing makes LicenseManager use the new file for later calls.
                LicenseManager.Initialize();

                return 0;
            }
            catch (Exception _err)
            {
                CLogger.Error(_err);
                return (int)EStatus.Error;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CleanLicences()
        {
            try
            {
                // The cleanup runs on a thread-pool task, and this method returns at once.
                // Exceptions thrown inside the task are not caught by this block.
                new Task(_clean).Start();
            }
            catch (Exception _err)
            {
                CLogger.Error(_err);
            }
        }

        /// <summary>
        /// Uncrypts a value stored crypted (a device password...) with the given key, as CHelps does.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Uncrypt(string value, string key)
        {
            return CHelps.Uncrypt(value, key);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _clean()
        {
             // Calls the user manager's Clean, not CLicencesManager.Clean, which the service loop
             // runs.
             m_Users.Clean();
        }
    }
}
