/*
 * Admin operations on directories, applications and bots groups, each reading or writing through
 * SelleNia.CContext.Database and, after deletions or saves that change shared data, raising an
 * update signal through CContext.Controllers.Update. Each method catches exceptions and reports
 * them through its return value: an error message in a CResult, a null object, or a false flag.
 * Callers should check that value, since no exception escapes these methods. DeleteDirectories
 * runs dependent steps in a fixed order. It removes authorizations first, then handles contacts,
 * then deletes the directories, and only after that sends the signal and removes bound groups.
 * GetBotsGroupByApplicationShortName builds on GetApplicationByShortName.
 */
using System;
using System.IO;
using System.Linq;
using TWS_Constants;
using System.Runtime.CompilerServices;
using TWS_Logger;
using SelleNia;
using TWS_Interfaces;
using TWS_Database;

namespace RenleZo
{
    public partial class CAdminController : IAdminController
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult DeleteDirectories(string[] guidsDirectories)
        {
            CResult result = new CResult();

            try
            {
                // Authorizations whose GuidWhat names one of the directories are deleted before
                // the directories they point at.
                string[] guidsAuthorizations =
                    SelleNia.CContext.Database.Queryable<CAuthorization>().Where(m1 => guidsDirectories.Contains(m1.GuidWhat)).Select(m1 => m1.Guid).ToArray();

                SelleNia.CContext.Controllers.Authorizations.DeleteAuthorizations(guidsAuthorizations);

                // Despite its name, this array holds directory guids: those of every requested
                // directory whose Type is not 4. Their contacts are deleted outright.
                string[] OfficeContacts =
                    SelleNia.CContext.Database.Queryable<CDirectory>().Where(m1 => guidsDirectories.Contains(m1.Guid) && (int)m1.Type != 4).Select(m1 => m1.Guid).ToArray();

                // Directories of Type 4 keep their contacts. The loop below moves those contacts
                // elsewhere instead of deleting them.
                string[] OfficeDirectories =
                    SelleNia.CContext.Database.Queryable<CDirectory>().Where(m1 => guidsDirectories.Contains(m1.Guid) && (int)m1.Type == 4).Select(m1 => m1.Guid).ToArray();

                // Removes every contact whose GuidDirectory is one of the non-type-4 directory
                // guids.
                SelleNia.CContext.Database.Delete <CContact>("GuidDirectory", OfficeContacts, 10000);

                if (OfficeDirectories != null && OfficeDirectories.Length > 0)
                {
                    foreach (string item in OfficeDirectories)
                    {
                        string guidImport = item;

                        string guidDomain =
                            SelleNia.CContext.Database.Queryable<CDirectory>().Where(m1 => m1.Guid == guidImport).Select(m1 => m1.DomainGuid).FirstOrDefault();

                        // Looks in the same domain for a directory with ServerType 5.
                        // FirstOrDefault yields null if there is none, and that null is then
                        // passed on as the new directory guid.
                        string guidAdministratorsDirectory =
                            SelleNia.CContext.Database.Queryable<CDirectory>().Where(m1 => m1.DomainGuid == guidDomain && (int)m1.ServerType == 5).Select(m1 => m1.Guid).FirstOrDefault();

                        // Reassigns the contacts of the type-4 directory to that directory, so
                        // they are not orphaned by the deletion below.
                        SelleNia.CContext.Database.QueriesContacts.SetContactsDirectoryGuid(guidImport, guidAdministratorsDirectory);
                    }
                }

                result = SelleNia.CContext.Database.Delete<CDirectory>(guidsDirectories, 10000);
                // On failure this jumps to the catch, which skips the signal and bound-group
                // cleanup and replaces ErrorMessage with the exception message.
                result.ThrowIfError();

                SelleNia.CContext.Controllers.Update.SignalUpdate(EUpdateWhat.Directories, guidsDirectories);
                // Runs only after the directories are gone and the signal is sent. A failure here
                // is also reported through the catch.
                DeleteBoundGroups(guidsDirectories, EGuidType.Directory).ThrowIfError();
            }
            catch (Exception e)
            {
                result.ErrorMessage = e.Message;
                CLogger.Error(e);
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult<bool> GetGoogleAppsFile(string guidDirectory, string domainGuid)
        {
            CResult<bool> result = new CResult<bool>();

            try
            {
                // The dashes are removed after "S0" is appended. For example, guid "ab-cd" gives
                // "abcdS0", and the file checked is DataPath/Files/<domainGuid>/GAI_abcdS0.
                string fileIdIn = (guidDirectory + "S0").Replace("-", "");

                string gFile = Path.Combine(Path.Combine(CContext.DataPath, "Files", domainGuid), "GAI_" + fileIdIn);

                // Only reports whether the file exists. If an exception occurs, Result stays false
                // and no error message is set.
                result.Result = File.Exists(gFile);
            }
            catch (Exception e) { CLogger.Error(e.Message); }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CApplication[] GetAllApplications()
        {
            // Locking on the type object serializes this query across all instances. The method
            // returns null if the query throws.
            lock (typeof(CAdminController))
            {
                CApplication[] applications = null;

                try
                {
                    applications = SelleNia.CContext.Database.Queryable<CApplication>().ToArray();
                }
                catch (Exception e) { CLogger.Error(e); }

                return applications;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CApplication GetApplicationByShortName(string applicationShortName)
        {
            CApplication result = null;
           
            try
            {
                // Exact match on ShortName, giving null when nothing matches.
                result = SelleNia.CContext.Database.Queryable<CApplication>().Where(m1 => m1.ShortName == applicationShortName).FirstOrDefault();
            }
            catch (Exception e) { CLogger.Error(e); }
            
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult<CApplication> SaveApplication(CApplication application)
        {
            CResult<CApplication> result = new CResult<CApplication>();

            try
            {
                // Save supplies a new result object. The one created above is only returned when
                // Save throws.
                result = SelleNia.CContext.Database.Save(application);
            }
            catch (Exception e)
            {
                result.ErrorMessage = e.Message;
                CLogger.Error(e);
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult DeleteApplications(string[] guidsApplications)
        {
            CResult result = new CResult();

            try
            {
                result = SelleNia.CContext.Database.Delete<CApplication>(guidsApplications, 10000);
            }
            catch (Exception e)
            {
                result.ErrorMessage = e.Message;
                CLogger.Error(e);
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CBotsGroup GetBotsGroupByApplicationShortName(string applicationShortName, string guidDomain)
        {
            CBotsGroup result = null;
           
            try
            {
                CApplication application = GetApplicationByShortName(applicationShortName);

                // If no application matches, this line throws and the catch returns null. Null is
                // also returned when no group exists in the domain for that application.
                result = SelleNia.CContext.Database.Queryable<CBotsGroup>().Where(m1 => m1.DomainGuid == guidDomain && m1.ApplicationGuid == application.Guid).FirstOrDefault();
            }
            catch (Exception e) { CLogger.Error(e); }
           
            return result;
        } 

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult<CBotsGroup> SaveBotsGroup(CBotsGroup botsGroup)
        {
            CResult<CBotsGroup> result = new CResult<CBotsGroup>();

            try
            {
                result = SelleNia.CContext.Database.Save(botsGroup);

                // The signal is sent only when Save returned a stored object.
                if (result.Result != null)
                    SelleNia.CContext.Controllers.Update.SignalUpdate(EUpdateWhat.BotsGroups, result.Result.Guid, true);
            }
            catch (Exception e)
            {
                result.ErrorMessage = e.Message;
                CLogger.Error(e);
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult DeleteBotsGroups(string[] guidsBotsGroups)
        {
            CResult result = new CResult();

            try
            {
                result = SelleNia.CContext.Database.Delete<CBotsGroup>(guidsBotsGroups, 10000);
                // A failed delete skips the signal. This catch records the message but does not
                // log it.
                result.ThrowIfError();

                SelleNia.CContext.Controllers.Update.SignalUpdate(EUpdateWhat.Bots, guidsBotsGroups);
            }
            catch (Exception e)
            {
                result.ErrorMessage = e.Message;
            }

            return result;
        }
    }
}
