/*
 * Deletes old sent and received mail documents for each user contact, then removes their files
 * from disk. It is a non-repeating CTask that runs at the times returned by GetTime. For every
 * user contact, three parameters read per contact set an age in days, a count of newest documents
 * to keep and a confirmation filter. Matching documents are deleted from the database first. A
 * background task then deletes the zip, enc and pdf files derived from each deleted document's
 * media path.
 */
using System;
using System.Linq;
using SelleNia;
using TWS_Database;
using TWS_Logger;
using System.Threading.Tasks;

namespace Telvirex.TWS.Server.TWS_GenericServices.Lib
{
    public class CClean_Mail : CTask
    {
        /// <summary>
        /// False means the minute timer in CTask runs this task only when the current time matches
        /// GetTime, not on every tick.
        /// </summary>
        public override bool IsRepeatable { get { return false; } }
        /// <summary>
        /// False means Start does not run a cleanup right after the task is created.
        /// </summary>
        public override bool LaunchOnStarted { get { return false; } }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
        public override string GetTime()
        {
           // The value is a semicolon-separated list of times read by CTask.IsInTheTime. With the
           // null default, an unset parameter makes IsInTheTime return false, so the task never
           // runs.
           return CContext.Controllers.Parameters.GetValue(TWS_Constants.CParameters.SERVER_TASK_CLEAN_MAIL_TIME, null);
       }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
        public override void Clean()
        {
            try
            {
                // Only contacts flagged as users are processed, and only their Guids are loaded,
                // since each per-contact step needs just the Guid.
                var contacts = CContext.Database.Queryable<CContact>().Where(c => c.IsUser).Select(c => c.Guid).ToArray();
                for (var i = 0; i < contacts.Length; i++)
                {
                    string contactGuid = contacts[i];
                    // This per-contact try means a failure for one contact is logged and the loop
                    // goes on to the next contact.
                    try
                    {
                        //PARAMETERS
                        var path = SelleNia.CContext.Controllers.Parameters.GetValue(TWS_Constants.CParameters.SERVER_TASK_CLEAN_MAIL_OLDER_THAN_X,365,contactGuid);
                        // The defaults are 365 days for the age limit in path and 5 documents kept
                        // in skip. Each value can be overridden per contact.
                        var skip = SelleNia.CContext.Controllers.Parameters.GetValue(TWS_Constants.CParameters.SERVER_TASK_CLEAN_MAIL_NUMBER_TO_KEEP, 5, contactGuid);
                        // When true, old documents that have a media file are deleted only if
                        // their file state is RECEIVED_CONFIRMED. Old documents without a media
                        // file are deleted either way.
                        var insensitive = SelleNia.CContext.Controllers.Parameters.GetValue(TWS_Constants.CParameters.SERVER_TASK_CLEAN_MAIL_SENT_IMMEDIATELLY, false, contactGuid);
                        //END PARAMETERS
                        var limit = DateTime.Now.AddDays(-path);
                        var start = DateTime.UtcNow;
                        // Documents are sorted newest first, so the Skip below keeps the newest
                        // ones.
                        var allDocuments = CContext.Database.Queryable<CDocument>().Where(d => d.OwnerGuid == contactGuid && ((int)d.ActionType == (int)TWS_Constants.EMailMessageAction.SENT || (int)d.ActionType==(int) TWS_Constants.EMailMessageAction.RECEIVED)).OrderByDescending(d => d.CreateOn).ToArray();
                        // Documents that have child documents are never candidates for deletion.
                        var documents = allDocuments.Where(d=>d.ChildDocuments==null || d.ChildDocuments.Count==0).ToArray();
                        // Example: with 8 childless documents and skip 5, the 5 newest are kept
                        // and the 3 oldest go on to the age test.
                        documents = documents.Skip(skip).ToArray();
                        var guids = documents.Where(d => {
                            // Only documents created before limit, which is now minus path days,
                            // can be deleted. Newer ones are kept even after the skip.
                            if (d.CreateOn < limit)
                            {
                                if (insensitive && d.MediaFile != null)
                                    return d.MediaFile.State == TWS_Constants.EMailMessageState.RECEIVED_CONFIRMED.ToString();
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }).Select(d => d.Guid).ToArray();
                        // Database rows are removed here, before the file cleanup starts. The file
                        // cleanup below runs on a separate task without being awaited, so the log
                        // line and the next contact do not wait for disk deletion.
                        CContext.Database.Delete<CDocument>(guids, 10000);
                        //clean physical resources
                        Task.Factory.StartNew(() =>
                        {
                            try
                            {
                                // The loop looks up each deleted Guid in the in-memory documents
                                // array, because the database rows are already gone.
                                foreach (var guid in guids)
                                {
                                    CDocument doc = null;
                                    try
                                    {
                                        doc = documents.FirstOrDefault(d => d.Guid == guid);
                                        if (doc != null && doc.MediaFile != null && !string.IsNullOrEmpty(doc.MediaFile.Path))
                                        {
                                            var original = "";
                                            // original is the suffix in the path that gets swapped
                                            // for each extension. The checks run in order, so if a
                                            // path matches more than one extension, the last match
                                            // (pdf) wins.
                                            if (TWS_Constants.CTools.IsExtInFileName(doc.MediaFile.Path, TWS_Database.CMediaFile.ZIP))
                                            {
                                                original = "."+TWS_Constants.EMediaFileType.original.ToString().ToLower();
                                            }
                                            if (TWS_Constants.CTools.IsExtInFileName(doc.MediaFile.Path,TWS_Database.CMediaFile.ENC))
                                            {
                                                original = "." + TWS_Constants.EMediaFileType.encrypt_original.ToString().ToLower();
                                            }
                                            if (TWS_Constants.CTools.IsExtInFileName(doc.MediaFile.Path, TWS_Database.CMediaFile.PDF))
                                            {
                                                original = "." + TWS_Constants.EMediaFileType.pdf.ToString().ToLower();
                                            }
                                            // The path is lowercased before Replace, so the files
                                            // checked here are the lowercase forms of the zip, enc
                                            // and pdf variants. Each one is deleted only if it
                                            // exists.
                                            if (System.IO.File.Exists(doc.MediaFile.Path.ToLower().Replace(original, TWS_Database.CMediaFile.ZIP)))
                                            {
                                                System.IO.File.Delete(doc.MediaFile.Path.ToLower().Replace(original, TWS_Database.CMediaFile.ZIP));
                                            }
                                            if (System.IO.File.Exists(doc.MediaFile.Path.ToLower().Replace(original, TWS_Database.CMediaFile.ENC)))
                                            {
                                                System.IO.File.Delete(doc.MediaFile.Path.ToLower().Replace(original, TWS_Database.CMediaFile.ENC));
                                            }
                                            if (System.IO.File.Exists(doc.MediaFile.Path.ToLower().Replace(original, TWS_Database.CMediaFile.PDF)))
                                            {
                                                System.IO.File.Delete(doc.MediaFile.Path.ToLower().Replace(original, TWS_Database.CMediaFile.PDF));
                                            }

                                        }
                                    }
                                    catch (Exception exg)
                                    {
                                        // Each file's errors are logged with its Guid and path, so
                                        // one failed deletion does not stop the rest of the loop.
                                        CLogger.Error(exg, "| guid:{0} | path:{1}", guid, doc != null && doc.MediaFile != null && !string.IsNullOrEmpty(doc.MediaFile.Path) ? doc.MediaFile.Path : "");
                                    }
                                    
                                }
                               
                            }
                            catch (Exception ex)
                            {
                                CLogger.Error(ex);

                            }
                            
                        });
                        // The log line gives the deleted count, adds "(1)" when the confirmation
                        // filter was on, and shows the kept count, day limit, contact and elapsed
                        // milliseconds. The elapsed time does not include the background file
                        // deletion.
                        CLogger.Info("TOTAL REGISTROS: " + guids.Length.ToString() + (insensitive ? " (1)" : "") + " | SKIP: " + skip + " | DATE_OLDER_THAN:" + path + " | CONTACT: " + contactGuid + " | TIME:" + (DateTime.UtcNow - start).TotalMilliseconds + " ms.");

                    }
                    catch(Exception ex)
                    {
                        CLogger.Error(ex);

                    }
                    
                }
               
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

    }
}
