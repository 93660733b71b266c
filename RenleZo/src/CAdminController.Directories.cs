/*
 * Reads and saves directories for a domain. The read methods split user-imported directories from
 * all others. SaveDirectory checks a directory, fills its priority and field template according to
 * its type and server type, saves it, signals a contacts update and keeps a bound group in step.
 * Saving the domain's Local directory re-saves every user-imported directory in that domain, so
 * they take on its priority. SaveDirectoryWithSource first writes an uploaded file under the Lists
 * folder of the data path, points the connection string and table at that file, and then hands
 * over to SaveDirectory. The public methods log exceptions and report them through an empty result
 * or ErrorMessage instead of rethrowing.
 */
using System;

namespace RenleZo
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using TWS_Constants;
    using SelleNia;
    using TWS_Database;
    using TWS_Interfaces;
    using TWS_Logger;

    /// <summary>
    /// Implements the IAdminController interface.
    /// </summary>
    public partial class CAdminController : IAdminController
    {
        /// <summary>
        /// Gets the user imports by domain.
        /// </summary>
        /// <param name="guidDomain">The domain guid.</param>
        /// <returns>Array with the imports. From TWS_Database::CDirectory</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CDirectory[] GetUserImportsByDomain(string guidDomain)
        {
            // Starts as an empty array, so a failed query returns an empty array instead of null.
            var directories = new CDirectory[] { };

            try
            {
                // Only user-imported directories of the domain are returned, in no set order.
                directories = CContext.Database.Queryable<CDirectory>()
                    .Where(x => x.DomainGuid == guidDomain && (int)x.Type == (int)EDirectoryType.UserImported)
                    .ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return directories;
        }

        /// <summary>
        /// Gets the directories by domain.
        /// </summary>
        /// <param name="guidDomain">The domain guid.</param>
        /// <returns>Array with the directories. From TWS_Database::CDirectory</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CDirectory[] GetDirectoriesByDomain(string guidDomain)
        {
            // Starts as an empty array, so callers get an empty array when the query throws.
            var directories = new CDirectory[] { };

            try
            {
                // Everything except user-imported directories, sorted by ascending Priority.
                directories = CContext.Database.Queryable<CDirectory>()
                    .Where(x => x.DomainGuid == guidDomain && (int)x.Type != (int)EDirectoryType.UserImported)
                    .OrderBy(x => x.Priority).ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return directories;
        }

        /// <summary>
        /// Gets a directory by Guid.
        /// </summary>
        /// <param name="guidDirectory">The directory Guid.</param>
        /// <returns>An instance of TWS_Database::CDirectory.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CDirectory GetDirectoryByGuid(string guidDirectory)
        {
            // When no row matches, FirstOrDefault yields null, so this default instance is
            // returned only when the query throws.
            var directory = new CDirectory();

            try
            {
                directory = CContext.Database.Queryable<CDirectory>().FirstOrDefault(x => x.Guid == guidDirectory);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return directory;
        }

        /// <summary>
        /// Saves a directory.
        /// </summary>
        /// <param name="directory">An instance of a TWS_Database::CDirectory.</param>
        /// <returns>TWS_Database::CResult.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult<TWS_Database.CDirectory> SaveDirectory(CDirectory directory)
        {
            var result = new CResult<CDirectory>();

            try
            {
                // The validation failures below throw, and the catch block turns them into
                // result.ErrorMessage.
                if (string.IsNullOrEmpty(directory.DomainGuid))
                {
                    throw new CTwsException("CAdminController::SaveDirectory Exception - Directory DomainGuid empty or null");
                }

                if (string.IsNullOrEmpty(directory.Name))
                {
                    throw new CTwsException("CAdminController::SaveDirectory Exception - Directory Name empty or null");
                }

                // A user-imported directory inherits the priority of its domain's Local directory;
                // if the domain has none, the default priority value is used.
                if (directory.Type == EDirectoryType.UserImported)
                {
                    directory.Priority = CContext.Database.Queryable<CDirectory>().Where(
                        d => d.DomainGuid == directory.DomainGuid && d.ServerType == EDirectoryServerType.Local).Select(
                            d => d.Priority).FirstOrDefault();
                }
                
                // Contact priorities are updated only for a directory that already has a guid.
                if (!string.IsNullOrWhiteSpace(directory.Guid))
                {
                    CContext.Database.QueriesContacts.SetContactsPriority(directory.Guid, directory.Priority);
                }
                
                // LDAP directories always have their Fields replaced by the server type's
                // template, so any incoming field settings are discarded.
                if (directory.ServerType == EDirectoryServerType.Ldap)
                {
                    // LDAP directory read/write template
                    directory.Fields = CContext.Controllers.Contacts.GetDiretoryTemplate(directory.ServerType).Fields;
                }

                if (directory.ServerType == EDirectoryServerType.DifferentResourceType)
                {
                    // The guid must exist before the template keys are rewritten below, because it
                    // is substituted into them.
                    if (string.IsNullOrWhiteSpace(directory.Guid))
                    {
                        directory.Guid = Guid.NewGuid().ToString().ToLower();
                    }

                    directory.Fields = CContext.Controllers.Contacts.GetDiretoryTemplate(directory.ServerType).Fields;

                    // Update contact info serviceguid
                    var contactsInfo = new List<CContactInfo>();

                    // The four contact info lists are gathered into one list so a single loop can
                    // rewrite their keys.
                    contactsInfo.AddRange(directory.Fields.Phones);
                    contactsInfo.AddRange(directory.Fields.Emails);
                    contactsInfo.AddRange(directory.Fields.Addresses);
                    contactsInfo.AddRange(directory.Fields.Urls);

                    foreach (var c in contactsInfo)
                    {
                        // Each "(0)" in a template key is replaced by this directory's guid, so
                        // the keys point at this particular directory.
                        c.Key = c.Key.Replace("(0)", directory.Guid);
                    }
                }

                // A non-null Result below is taken to mean the save succeeded.
                result = CContext.Database.Save(directory);

                if (result.Result != null)
                {
                    CContext.Controllers.Update.SignalUpdate(EUpdateWhat.Contacts, result.Result.Guid, true);

                    // Saving the Local directory changes the priority that user-imported
                    // directories inherit, so each of them is saved again to pick it up.
                    if (directory.ServerType == EDirectoryServerType.Local)
                    {
                        // Update all other directories priority
                        var otherDirectories = CContext.Database.Queryable<CDirectory>()
                            .Where(x =>
                                x.DomainGuid == directory.DomainGuid &&
                                (int)x.Type == (int)EDirectoryType.UserImported).ToArray();

                        foreach (var otherDirectory in otherDirectories)
                        {
                            // These calls do not recurse further: the directories are
                            // user-imported, so they are not Local and they skip the bound group
                            // step.
                            this.SaveDirectory(otherDirectory);
                        }
                    }

                    // A bound group is kept only for directories that are not user-imported, under
                    // the directory's guid, name and domain.
                    if (result.Result.Type != EDirectoryType.UserImported)
                    {
                        var saveResult = this.SaveBoundGroup(result.Result.Guid, EGuidType.Directory, result.Result.Name, result.Result.DomainGuid);
                        // An error here jumps to the catch block after the directory itself has
                        // already been saved, so the result can carry both a Result and an
                        // ErrorMessage.
                        saveResult.ThrowIfError();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure above, including the validation exceptions, is reported to the
                // caller through ErrorMessage.
                result.ErrorMessage = ex.Message;

                CLogger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Saves a directory with a source. For example a file (.csv, .pst) or
        /// a connection string (for MS Access).
        /// </summary>
        /// <param name="directory">An instance of a TWS_Database::CDirectory.</param>
        /// <param name="dataFile">Binary file content.</param>
        /// <param name="fileExtension">The file extension (includes the dot already).</param>
        /// <returns>TWS_Database::CResult.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult<TWS_Database.CDirectory> SaveDirectoryWithSource(CDirectory directory, byte[] dataFile, string fileExtension)
        {
            var result = new CResult<CDirectory>();

            try
            {
                // The checks below return early with a message and no file is written.
                if (dataFile == null)
                {
                    result.ErrorMessage = "Data file null or empty";

                    return result;
                }

                if (string.IsNullOrWhiteSpace(fileExtension))
                {
                    result.ErrorMessage = "File extension null or empty";

                    return result;
                }

                // Create a valid file name
                if (string.IsNullOrWhiteSpace(directory.Guid))
                {
                    // A guid is assigned here so it can serve as the file name; SaveDirectory
                    // later keeps this guid because it is no longer blank.
                    directory.Guid = Guid.NewGuid().ToString().ToLower();
                }

                // The extension already includes its dot, so guid "abc" with ".CSV" gives
                // "abc_.csv".
                var validFileName = (directory.Guid + "_" + fileExtension.ToLower());
                validFileName = validFileName.Replace(" ", "");

                // Blanks are removed first; any remaining character not allowed in a file name
                // rejects the upload.
                if (validFileName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                {
                    result.ErrorMessage = "Invalid file name";

                    return result;
                }

                // Get the dir
                var listsDir = Path.Combine(CContext.DataPath, "Lists");
                // The domain guid becomes a subfolder of Lists.
                var dir = Path.Combine(listsDir, directory.DomainGuid);

                // Rejects a domain guid that resolves outside Lists, for example one containing
                // "..".
                if (!IsInsideFolder(listsDir, dir))
                {
                    result.ErrorMessage = "Invalid domain folder";

                    return result;
                }

                var fullFilePath = string.Empty;

                if (fileExtension.ToLower() == ".pst" && directory.ServerType == EDirectoryServerType.MicrosoftOutlook)
                {
                    fullFilePath = Path.Combine(dir, @"\IPM_Outlook->" + validFileName);
                }
                else
                {
                    fullFilePath = Path.Combine(dir, validFileName);
                }

                // Creates the domain folder the first time a file is stored for that domain.
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }

                // Delete the file if it already exists!
                if (File.Exists(fullFilePath))
                {
                    // Any earlier upload stored under the same name is removed before the new
                    // content is written.
                    File.Delete(fullFilePath);
                }

                // Save the data on a file
                File.WriteAllBytes(fullFilePath, dataFile);

                // Confirms the write produced a file before the directory is changed.
                if (!File.Exists(fullFilePath))
                {
                    result.ErrorMessage = "Could not write data to source file";

                    return result;
                }

                if (directory == null)
                {
                    result.ErrorMessage = "Could not save directory";

                    return result;
                }

                // Access databases get the full file path appended to their connection string;
                // other sources get the folder, with the file name stored as the table.
                if (fileExtension.ToLower() == ".mdb")
                {
                    directory.ConnectionString += fullFilePath;
                }
                else
                {
                    directory.ConnectionString += dir;

                    directory.Table = validFileName;
                }

                // For CSV sources, column data types are read from the saved file using a comma
                // delimiter, and a schema is then created for it from those types.
                if (fileExtension.ToLower() == ".csv")
                {
                    // Get data types from Schema
                    var dataTypes = CsvSchema.GetSchema(dir, validFileName, ",");

                    // For CSV files, a schema must be present
                    CsvSchema.CreateSchema(dir, validFileName, dataTypes);
                }

                // The final save goes through SaveDirectory, so all of its checks, template
                // filling and update signalling apply here too.
                result = SaveDirectory(directory);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;

                CLogger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Both paths are made absolute and stripped of trailing separators, then compared without
        /// regard to case; an empty input counts as the current folder. With base "C:\Data\Lists",
        /// "C:\Data\Lists\d1" is inside, "C:\Data\Lists\..\Other" resolves to "C:\Data\Other" and
        /// is not, and "C:\Data\ListsX" is not either, because a separator is appended to the base
        /// before the prefix test.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            var separators = new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
            var fullBase = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder).TrimEnd(separators);
            var fullPath = Path.GetFullPath(string.IsNullOrEmpty(path) ? "." : path).TrimEnd(separators);

            return string.Equals(fullPath, fullBase, StringComparison.OrdinalIgnoreCase)
                || fullPath.StartsWith(fullBase + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }
    }
}
