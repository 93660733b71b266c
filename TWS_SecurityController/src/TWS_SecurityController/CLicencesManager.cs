/*
 * Keeps the fixed list of licensed application short names and compares, position by position, how
 * many licences are used with how many the dongle grants. Used counts come from the user-licence
 * table and the channel managers. Available counts come from
 * CSecurityManagerSvc.GetAvailableLicences. Both arrays are indexed by position in
 * m_LicencedApplications, so that list's order is the shared key. GetLicencesStatus turns the two
 * arrays into display records. Clean only checks and logs the comparison, returning a mismatch
 * code that the service loop reacts to.
 */
namespace TWS_SecurityController
{
    using System;
    using System.Collections.Generic;
    using TWS_Constants;
    using SelleNia;
    using TWS_Database;
    using TWS_Logger;
    using System.Linq;
    using System.Runtime.CompilerServices;

    public class CLicencesManager
    {
        /// <summary>
        /// Created on the first read of Instance and shared by every later caller.
        /// </summary>
        private static CLicencesManager s_Instance;
        /// <summary>
        /// Holds the twenty short names set by the constructor. An application's index here is also
        /// the index of its entry in every used or available count array, and it gives the
        /// application's column number.
        /// </summary>
        private List<string> m_LicencedApplications;

        public static CLicencesManager Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new CLicencesManager();
                }
                return s_Instance;
            }
        }

        public List<string> LicencedApplications
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_LicencedApplications;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int[] CountByApplication()
        {
            try
            {
                List<int> _intList = new List<int>();
                foreach (var applicationShortName in m_LicencedApplications)
                {
                    // Counts the user-licence rows whose Applications contain this short name,
                    // with one query per application.
                    int count_ = CContext.Database.Queryable<CUserLicence>().Count(_applications => _applications.Applications.Contains(applicationShortName));
                    _intList.Add(count_);
                }
                // The configuration entry is reduced to a flag: 1 if at least one user holds it,
                // otherwise 0. For example, a count of 4 becomes 1.
                _intList[m_LicencedApplications.IndexOf(CUsersLicencesManager.APPLICATION_CONFIGURATION)] = _intList[m_LicencedApplications.IndexOf(CUsersLicencesManager.APPLICATION_CONFIGURATION)] > 0 ? 1 : 0;
                // The audio and video channel entries drop their database counts and take the
                // channel managers' used counts instead.
                _intList[m_LicencedApplications.IndexOf(CUsersLicencesManager.APPLICATION_AUDIO_CHANNEL)] = CChannelLicencesManager.GetAudioChannelUsedCount();
                _intList[m_LicencedApplications.IndexOf(CUsersLicencesManager.APPLICATION_VIDEO_CHANNEL)] = CChannelLicencesManager.GetVideoChannelUsedCount();

                return _intList.ToArray();
            }
            catch (Exception _err)
            {
                CLogger.Error(_err);
                // Both callers index into this result, so a null makes them throw inside their own
                // try blocks. GetLicencesStatus then returns null and Clean returns -1.
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CLicenceInfos[] GetLicencesStatus()
        {
            try
            {
                List<CApplication> _applicationList = CContext.Database.Queryable<CApplication>().ToList();

                List<CLicenceInfos> _licenceInfos = new List<CLicenceInfos>();
                // Both arrays follow the order of m_LicencedApplications, so element i of each
                // belongs to the same application.
                int[] _usedLicencesArray = CountByApplication();
                int[] _availableLicencesArray = new CSecurityManagerSvc().GetAvailableLicences();
                for (int _appIndex = 0; _appIndex < m_LicencedApplications.Count; ++_appIndex)
                {
                    // The display name comes from the first CApplication row whose ShortName
                    // matches. If no row matches, the short name itself is shown.
                    string _appName = _applicationList.Where(_app => _app.ShortName == m_LicencedApplications[_appIndex]).Select(_app => _app.Name).FirstOrDefault();

                    if (_appName == null)
                    {
                        _appName = m_LicencedApplications[_appIndex];
                    }

                    CLicenceInfos _licenceInfo = new CLicenceInfos();
                    _licenceInfo.Application = m_LicencedApplications[_appIndex];
                    _licenceInfo.AvailableLicences = _availableLicencesArray[_appIndex];
                    _licenceInfo.UsedLicences = _usedLicencesArray[_appIndex];
                    // The result is not clamped: 5 available and 7 used give -2 free.
                    _licenceInfo.FreeLicenced = _availableLicencesArray[_appIndex] - _usedLicencesArray[_appIndex];
                    _licenceInfo.ApplicationName = _appName;
                    _licenceInfos.Add(_licenceInfo);
                }

                return _licenceInfos.ToArray();
            }
            catch (Exception _err)
            {
                CLogger.Error(_err);
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Clean()
        {
            try
            {
                applicationShortNameToColumnName(m_LicencedApplications);

                int[] _usedLicencesArray = CountByApplication();
                int[] _availableLicencesArray = new CSecurityManagerSvc().GetAvailableLicences();

                bool _noErrors = true;
                System.Text.StringBuilder _buffer = new System.Text.StringBuilder();
                // An empty used array skips the check, so the method returns 0.
                if (_usedLicencesArray.Length > 0)
                {
                    for (int _i = 0; _i < m_LicencedApplications.Count; _i++)
                    {
                        // Once one application exceeds its allowance, the flag stays false. The
                        // Err field on every following log line then reads False, even for
                        // applications within their limits. For example, 3 used of 2 available at
                        // index 1 makes every entry from index 1 on show False.
                        _noErrors = _noErrors && (_usedLicencesArray[_i] <= _availableLicencesArray[_i]);
                        _buffer.AppendLine(string.Format(@"{0} used:{1} available:{2} Err:{3}", m_LicencedApplications[_i], _usedLicencesArray[_i], _availableLicencesArray[_i], _noErrors.ToString()));
                    }
                }

                if (_noErrors)
                {
                    return 0;
                }

                // The whole per-application table is logged only when a mismatch was found.
                CLogger.Error(@"Dropping licences" + Environment.NewLine + _buffer.ToString());

                // The service loop compares this code with EStatus.Error_LicencesMismatch and
                // signals a SecurityController update when they match.
                return -11;
            }
            catch (Exception _err)
            {
                CLogger.Error(_err);
                return -1;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string applicationShortNameToColumnName(string applicationShortName)
        {
            // Maps a short name to a one-based, two-digit column name. Index 0 gives Licence01 and
            // index 13 gives Licence14. A name not in the list has index -1 and gives Licence00.
            return @"Licence" + (m_LicencedApplications.IndexOf(applicationShortName) + 1).ToString().PadLeft(2, '0');
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<string> applicationShortNameToColumnName(ICollection<string> applicationShortNames)
        {
            // Produces one column name per input name, in input order.
            List<string> _columnNames = new List<string>();
            foreach (var _name in applicationShortNames)
            {
                _columnNames.Add(applicationShortNameToColumnName(_name));
            }

            return _columnNames;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CLicencesManager()
        {
            // The order of this list defines every index used by the count arrays and the column
            // names, so inserting or reordering entries shifts them all.
            m_LicencedApplications = new List<string>(new string[]{ 
                                                                   CLicence.UserLicenceType.Configuration,
                                                                   CLicence.UserLicenceType.Operation,
                                                                   CLicence.UserLicenceType.Monitoring,
                                                                   CLicence.UserLicenceType.Datawarehouse,
                                                                   CLicence.UserLicenceType.SFIPlusVision,
                                                                   CLicence.UserLicenceType.SFIPlusMaps,
                                                                   CLicence.UserLicenceType.SFIPlusColorAndAspect,
                                                                   CLicence.UserLicenceType.SFIPlusPrint,
                                                                   CLicence.UserLicenceType.SFIPlusAction,
                                                                   CLicence.UserLicenceType.SFIPlusAudioOut,
                                                                   CLicence.UserLicenceType.SFIPlusReporting,
                                                                   CLicence.UserLicenceType.SFIPlusPrediction,
                                                                   CUsersLicencesManager.APPLICATION_AUDIO_CHANNEL,
                                                                   CUsersLicencesManager.APPLICATION_VIDEO_CHANNEL,
                                                                   CLicence.UserLicenceType.SurferButton,
                                                                   CLicence.UserLicenceType.CWU,
                                                                   CLicence.UserLicenceType.Metron,
                                                                   CLicence.UserLicenceType.AreaSelectAndComputationInMap,
                                                                   CUsersLicencesManager.APPLICATION_CONFIGURATION,
                                                                   CUsersLicencesManager.APPLICATION_OPERATION
                                                               });
        }
    }
}
