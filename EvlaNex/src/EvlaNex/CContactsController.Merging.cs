/*
 * Combines contacts that share a person guid into one contact per person and fills in directory
 * labels for social entries. MergeContacts groups the input by PersonGuid and walks each group in
 * priority order: the first non-empty scalar values win, and list entries are deduplicated by
 * their value. Phones are collected in one of two passes, depending on the domain's
 * MB_CONTACT_MERGELISTSDOMAIN parameter. Entry objects are moved into the merged contact without
 * copying, so key and red-list edits made during the merge also show on the source contacts.
 * CopyDirectoryLabels runs on every source contact before its entries are read, and
 * UpdateAllContacts applies it to a whole array without merging.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ContactOrdering;
using TWS_Constants;
using SelleNia;
using TWS_Database;
using TWS_Interfaces;
using TWS_Logger;

namespace EvlaNex
{
    /// <summary>
    /// Gestionnaire des contacts
    /// </summary>
    public partial class CContactsController : IContactsController
    {
        /// <summary>
        /// Fusionne les contacts ayant la mÃªme clÃ© interne
        /// </summary>
        /// <param name="contacts">Contacts</param>
        /// <returns>Contacts fusionnÃ©s</returns>
        private CContact[] MergeContacts(ICollection<CContact> contacts)
        {
            string domain = "";

            // Contacts with the same PersonGuid become one group and produce one merged contact,
            // so n distinct person guids yield n results.
            var grouprs = contacts.GroupBy(item => item.PersonGuid).ToArray();
            var merges = new List<CContact>();

            // Merge
            foreach (var group in grouprs)
            {
                // Tri des contacts par prioritÃ©
                var cs = group.OrderBy(item => item.MergedInfos.Priority).ToList();

                // The domain is fixed by the first group whose leading contact has a non-empty
                // DomainGuid. Every later group then reads the parameter for that same domain.
                domain = string.IsNullOrEmpty(domain) && cs.Count > 0 ? cs.FirstOrDefault().DomainGuid : domain;

                // When this parameter is true, phones are skipped in the per-contact loop and
                // rebuilt after it in provider order. It defaults to false.
                var mergeAll = CContext.Controllers.Parameters.GetValue("MB_CONTACT_MERGELISTSDOMAIN", false, domain);

                // Creation d'un contact fusionnÃ©
                var merge = new CContact();
                merge.PersonGuid = group.Key;
                // A person who is no user is known by its person guid (SearchPeople keeps only
                // entries with a Guid); a user takes its own contact's Guid below.
                merge.Guid = group.Key;
                merge.MergedInfos = new CMergedInfos();
                // These three lists stay index-aligned with cs, so entry i of each one describes
                // the same source contact.
                merge.MergedInfos.DirectoriesGuids = cs.Select(item => item.DirectoryInfos.DirectoryGuid).ToList();
                merge.MergedInfos.DirectoriesNames = cs.Select(item => item.DirectoryInfos.DirectoryName).ToList();
                merge.MergedInfos.ContactsGuids = cs.Select(item => item.Guid).ToList();
                // Because cs is sorted ascending, this equals the first contact's priority, for
                // example 1 for a group with priorities 3 and 1.
                merge.MergedInfos.Priority = cs.Min(item => item.MergedInfos.Priority);
                // The list is emptied before the internal keys of every contact are appended in
                // priority order. Null key lists are skipped and duplicate keys are kept.
                merge.MergedInfos.InternalKeys.Clear();

                foreach (var keys in cs.Select(item => item.MergedInfos.InternalKeys))
                    if (keys != null)
                        merge.MergedInfos.InternalKeys.AddRange(keys);

                foreach (var c in cs)
                {
                    // Labels are copied first so that social entries added below already carry the
                    // directory's label.
                    CopyDirectoryLabels(c);

                    // Fusion propriÃ©tÃ©s scalaires
                    if (string.IsNullOrEmpty(merge.Firstname)) merge.Firstname = c.Firstname;
                    if (string.IsNullOrEmpty(merge.Lastname)) merge.Lastname = c.Lastname;
                    if (string.IsNullOrEmpty(merge.Company)) merge.Company = c.Company;
                    if (string.IsNullOrEmpty(merge.Picture)) merge.Picture = c.Picture;
                    if (string.IsNullOrEmpty(merge.DomainGuid)) merge.DomainGuid = c.DomainGuid;

                    // Fusion propriÃ©tÃ©s vectorielles
                    if (c.Phones != null && !mergeAll)
                    {
                        foreach (var phone in c.Phones)
                        {
                            int pos = -1;

                            // A private phone displaces an existing merged phone with the same
                            // value and takes its slot. For example, with merged [A, B] and a
                            // private phone equal to B, B is removed, pos becomes 1 and the
                            // private phone is inserted at index 1.
                            if (phone.Type == EContactInfoType.Private)
                            {
                                var p = merge.Phones.FirstOrDefault(item => item.Value.Equals(phone.Value));
                                if (p != null)
                                {
                                    pos = merge.Phones.IndexOf(p);
                                    merge.Phones.RemoveAt(pos);
                                }
                            }

                            // Blank phones are dropped, and otherwise the first phone with a given
                            // value is kept.
                            if (!string.IsNullOrWhiteSpace(phone.Value))
                                if (merge.Phones.Exists(item => item.Value.Equals(phone.Value)) == false)
                                {
                                    // A red-listed number keeps its digits only in RawValue, and
                                    // its visible Value is blanked.
                                    if (phone.RedList == "List")
                                    {
                                        phone.RawValue = phone.Value;
                                        phone.Value = "";
                                    }

                                    try
                                    {
                                        // Once the value is blanked, it can equal another blanked
                                        // phone already merged. In that case the key is renumbered
                                        // so the two entries keep distinct keys. Any exception
                                        // raised while renumbering is logged, and the phone is
                                        // still added.
                                        if (merge.Phones.Exists(item => item.Value.Equals(phone.Value)))
                                            AssignUniquePhoneKey(c, phone);
                                    }
                                    catch (Exception ex)
                                    {
                                        CLogger.Error(ex);
                                    }

                                    // pos is still -1 unless a private phone replaced an existing
                                    // entry, and in that case the phone goes back into the freed
                                    // position.
                                    if (pos == -1)
                                        merge.Phones.Add(phone);
                                    else
                                        merge.Phones.Insert(pos, phone);
                                }
                        }
                    }

                    // Emails, addresses and URLs follow the same rule: blanks are skipped, and the
                    // first entry with a given value wins.
                    if (c.Emails != null)
                        foreach (var email in c.Emails)
                            if (!string.IsNullOrWhiteSpace(email.Value))
                                if (merge.Emails.Exists(item => item.Value.Equals(email.Value)) == false)
                                    merge.Emails.Add(email);

                    if (c.Addresses != null)
                        foreach (var address in c.Addresses)
                            if (!string.IsNullOrWhiteSpace(address.Value))
                                if (merge.Addresses.Exists(item => item.Value.Equals(address.Value)) == false)
                                    merge.Addresses.Add(address);

                    if (c.Urls != null)
                        foreach (var url in c.Urls)
                            if (!string.IsNullOrWhiteSpace(url.Value))
                                if (merge.Urls.Exists(item => item.Value.Equals(url.Value)) == false)
                                    merge.Urls.Add(url);

                    // Custom entries are not deduplicated, so each non-blank custom value from
                    // every contact is kept.
                    if (c.Customs != null)
                        foreach (var custom in c.Customs)
                            if (!string.IsNullOrWhiteSpace(custom.Value))
                                merge.Customs.Add(custom);

                    // Presences are deduplicated by Login rather than by value, and null presences
                    // are skipped.
                    if (c.Presences != null)
                        foreach (var presence in c.Presences)
                            if (presence != null)
                                if (merge.Presences.Exists(item => item.Login.Equals(presence.Login)) == false)
                                    merge.Presences.Add(presence);

                    // Fusion de la date de mise Ã  jour
                    if (merge.UpdatedOn == default(DateTime) || c.UpdatedOn > merge.UpdatedOn) merge.UpdatedOn = c.UpdatedOn;

                    // Fusion de la date de crÃ©ation
                    if (merge.CreatedOn == default(DateTime) || c.CreatedOn < merge.CreatedOn) merge.CreatedOn = c.CreatedOn;

                    // Infos utilisateur
                    if (c.UserInfos != null && !string.IsNullOrWhiteSpace(c.UserInfos.Username) &&
                        string.IsNullOrWhiteSpace(merge.UserInfos.Username))
                    {
                        merge.IsUser = true;
                        merge.UserInfos = c.UserInfos;
                        merge.Devices = c.Devices;
                        // A user is identified by its own contact Guid and domain rather than by
                        // the person guid set above.
                        merge.Guid = c.Guid;
                        merge.DomainGuid = c.DomainGuid;
                        if (!string.IsNullOrWhiteSpace(c.Picture)) merge.Picture = c.Picture;
                    }

                    // externalUserInfos
                    if (c.ExternalUserInfos != null && c.ExternalUserInfos.Count > 0)
                    {
                        if (merge.ExternalUserInfos == null) merge.ExternalUserInfos = new List<CExternalUserInfos>();
                        // Union keeps existing entries first and drops repeats according to the
                        // equality of CExternalUserInfos.
                        merge.ExternalUserInfos = merge.ExternalUserInfos.Union(c.ExternalUserInfos).ToList();
                    }
                }

                // Fusion du provider
                if (mergeAll)
                {
                    // The later OrderByDescending becomes the primary sort key. Since LINQ
                    // ordering is stable, providers come first, and ties remain ordered by
                    // DirectoryPriority.
                    cs = group.OrderBy(item => item.DirectoryInfos.DirectoryPriority).OrderByDescending(item => item.IsProvider).ToList();
                    if (merge.Phones != null)
                    {
                        // When merging lists is on, the phones are not collected above and are
                        // built here in provider order, so provider numbers take the earlier
                        // positions.
                        merge.Phones.Clear();

                        // This loop applies the same private-replacement, red-list and
                        // key-renumbering steps as the per-contact loop, but in provider order.
                        foreach (var contact in cs)
                            if (contact.Phones != null)
                                foreach (var phone in contact.Phones)
                                {
                                    int pos = -1;

                                    if (phone.Type == EContactInfoType.Private)
                                    {
                                        var p = merge.Phones.FirstOrDefault(item => item.Value.Equals(phone.Value));
                                        if (p != null)
                                        {
                                            pos = merge.Phones.IndexOf(p);
                                            merge.Phones.RemoveAt(pos);
                                        }
                                    }

                                    if (!string.IsNullOrWhiteSpace(phone.Value))
                                        if (merge.Phones.Exists(item => item.Value.Equals(phone.Value)) == false)
                                        {
                                            if (phone.RedList == "List")
                                            {
                                                phone.RawValue = phone.Value;
                                                phone.Value = "";
                                            }

                                            try
                                            {
                                                if (merge.Phones.Exists(item => item.Value.Equals(phone.Value)))
                                                    AssignUniquePhoneKey(contact, phone);
                                            }
                                            catch (Exception ex)
                                            {
                                                CLogger.Error(ex);
                                            }

                                            if (pos == -1)
                                                merge.Phones.Add(phone);
                                            else
                                                merge.Phones.Insert(pos, phone);
                                        }
                                }
                    }
                }

                // The final phone order comes from ContactKeyComparer, which is built over the
                // same list, after every insertion is complete.
                if (merge.Phones != null) merge.Phones.Sort(new ContactKeyComparer(merge.Phones));
                merges.Add(merge);
            }

            // Merged contacts are returned sorted by Priority, and a group's position in the input
            // does not determine its place in the output.
            return merges.OrderBy(item => item.Priority).ToArray();
        }

        /// <summary>
        /// The key is renumbered by incrementing the number that follows its prefix, keeping any
        /// suffix after the first underscore. For example, "pro2_x" becomes "pro3_x". A key such as
        /// "mobil" with no number or suffix becomes "mobil0_" followed by the contact's directory
        /// guid.
        /// </summary>
        private void AssignUniquePhoneKey(CContact contact, CContactInfo phone)
        {
            var prefixes = new[] { "pro", "priv", "mobil", "other", "cust" };
            // The first listed prefix that the key starts with is taken as its type prefix.
            var prefix = prefixes.FirstOrDefault(item => phone.Key.StartsWith(item));
            var keyParts = phone.Key.Split('_');

            if (keyParts != null && keyParts.Length > 0)
            {
                // The prefix is stripped from the first segment. Any remaining text must parse as
                // an integer, otherwise int.Parse throws, and the merge logs that exception.
                var numberText = keyParts[0].Replace(prefix, "");
                int number = 0;
                if (!string.IsNullOrEmpty(numberText))
                    number = int.Parse(numberText) + 1;

                phone.Key = prefix + number.ToString() + (keyParts.Length > 1 && keyParts[1] != null ? "_" + keyParts[1] : "_" + contact.DirectoryInfos.DirectoryGuid);
            }
        }

        private void UpdateAllContacts(CContact[] c)
        {
            foreach (var v in c)
                CopyDirectoryLabels(v);
        }

        /// <summary>
        /// Each Social entry in the contact gets the label of the first Social field that its
        /// directory defines for the same kind of entry.
        /// </summary>
        private void CopyDirectoryLabels(CContact c)
        {
            try
            {
                // The directory's field definitions come from the directory cache, keyed by the
                // contact's directory guid. If any step in this method throws, the exception is
                // logged, and entries already relabelled keep their new labels.
                var directoryFields = CContext.Caches.Directory.Get(c.DirectoryInfos.DirectoryGuid).Fields;

                if (c.Phones != null)
                    foreach (var phone in c.Phones.Where(item => item.Type == EContactInfoType.Social))
                    {
                        // The lookup does not depend on the phone, so every social phone receives
                        // the same directory label.
                        var phoneInDirectoryFields = directoryFields.Phones.Where(item => item.Type == EContactInfoType.Social).FirstOrDefault();
                        if (phoneInDirectoryFields != null)
                        {
                            phone.Label = phoneInDirectoryFields.Label;
                            phone.Type = phoneInDirectoryFields.Type;
                        }
                    }

                if (c.Emails != null)
                    foreach (var email in c.Emails.Where(item => item.Type == EContactInfoType.Social))
                    {
                        var emailInDirectoryFields = directoryFields.Emails.Where(item => item.Type == EContactInfoType.Social).FirstOrDefault();
                        if (emailInDirectoryFields != null)
                        {
                            email.Label = emailInDirectoryFields.Label;
                            email.Type = emailInDirectoryFields.Type;
                        }
                    }

                if (c.Addresses != null)
                    foreach (var address in c.Addresses.Where(item => item.Type == EContactInfoType.Social))
                    {
                        var addressInDirectoryFields = directoryFields.Addresses.Where(item => item.Type == EContactInfoType.Social).FirstOrDefault();
                        if (addressInDirectoryFields != null)
                        {
                            address.Label = addressInDirectoryFields.Label;
                            address.Type = addressInDirectoryFields.Type;
                        }
                    }

                if (c.Urls != null)
                    foreach (var url in c.Urls.Where(item => item.Type == EContactInfoType.Social))
                    {
                        var urlInDirectoryFields = directoryFields.Urls.Where(item => item.Type == EContactInfoType.Social).FirstOrDefault();
                        if (urlInDirectoryFields != null)
                        {
                            url.Label = urlInDirectoryFields.Label;
                            url.Type = urlInDirectoryFields.Type;
                        }
                    }

                if (c.Customs != null)
                    foreach (var custom in c.Customs.Where(item => item.Type == EContactInfoType.Social))
                    {
                        // Custom entries are relabelled only when they have a key, and only their
                        // Label is copied, not their Type.
                        if (!string.IsNullOrWhiteSpace(custom.Key))
                        {
                            var customInDirectoryFields = directoryFields.Customs.Where(item => item.Type == EContactInfoType.Social).FirstOrDefault();
                            if (customInDirectoryFields != null)
                            {
                                custom.Label = customInDirectoryFields.Label;
                            }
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
