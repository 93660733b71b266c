/*
 * Reads contacts from the local Outlook installation over COM, or from a list already placed in
 * SourceContacts, and yields them as database contacts. The expected order is Connect, which
 * creates the Outlook application and MAPI namespace, then OpenDatabase, which fetches the default
 * contacts folder, then GetContacts. Both setup methods do nothing when SourceContacts is set.
 * GetContacts first copies every item into contactList. It then sets CurrentOutlookItem to each
 * entry in turn before building its contact, so getFieldRawValue always answers for the entry
 * being yielded. Template supplies the default field mapping for an Outlook directory.
 */
using Microsoft.Office.Interop.Outlook;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TWS_Constants;
using EvlaNex;
using TWS_Database;
using TWS_Logger;
using SelleNia;

namespace OutlookContactsSync
{
  /// <summary>
  /// Relies on the base class for filename, SourceContacts, SourceContactsOwnerGuid, _directory,
  /// URL_PICTURE_PREFIX, getCurrentContact and getObjectPropertyValue.
  /// </summary>
  internal class OutlookContactsReader : CContactsReaderBase, IContactsReader
  {
    #region Variables

    private Microsoft.Office.Interop.Outlook.Application olApp = null;

    private Microsoft.Office.Interop.Outlook.NameSpace olNamespace = null;
    private Microsoft.Office.Interop.Outlook.MAPIFolder DefaultContacts = null;

    /// <summary>
    /// Per-contact state shared between GetContacts and getFieldRawValue; valid only while
    /// GetContacts is between yields.
    /// </summary>
    private CContactOutlook CurrentOutlookItem;

    private List<CContactOutlook> contactList;

    #endregion Variables

    #region IAddressSource

    /// <summary>
    /// Exceptions are logged and swallowed, so a failed start leaves olApp or olNamespace null with
    /// no error reaching the caller.
    /// </summary>
    public void Connect()
    {
      try
      {
        if (SourceContacts == null)
        {
          CLogger.InfoLog(filename, "Create outlook application");

          // handle to the outlook mail server:
          olApp = (Application)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("0006F03A-0000-0000-C000-000000000046")));

          if (olApp != null)
          {
            CLogger.InfoLog(filename, "Outlook application was created");
          }
          else
          {
            CLogger.InfoLog(filename, "Outlook application was not created");
          }

          // handle to namespace
          olNamespace = olApp.GetNamespace("MAPI");
          if (olNamespace != null)
          {
            CLogger.InfoLog(filename, "Outlook namespace retrieved");
          }
          else
          {
            CLogger.InfoLog(filename, "Outlook namespace not retrieved");
          }
        }
      }
      catch (System.Exception e)
      {
        CLogger.ErrorLog(filename, e);
      }
    }

    /// <summary>
    /// Needs Connect to have run first, because the folder is read through olApp.Session; any
    /// exception is logged and DefaultContacts stays null.
    /// </summary>
    public void OpenDatabase()
    {
      try
      {
        if (SourceContacts == null)
        {
          CLogger.InfoLog(filename, "OpenDatabase()");

          if (olApp == null)
          {
            CLogger.InfoLog(filename, "ERROR: olApp == null --> connect befor");
          }
          else
          {
            CLogger.InfoLog(filename, StringLookup.wLjXTP3gch(15688));
          }

          if (olApp.Session == null)
          {
            CLogger.InfoLog(filename, "ERROR: olApp.Session == null");
          }
          else
          {
            CLogger.InfoLog(filename, "olApp.Session != null");
          }

          //A handle to default contacts
          DefaultContacts = olApp.Session.GetDefaultFolder(OlDefaultFolders.olFolderContacts);
          if (DefaultContacts != null)
          {
            CLogger.InfoLog(filename, "DefaultContacts retrieved successfully");
          }
          else
          {
            CLogger.InfoLog(filename, "DefaultContacts == null; failed to retrieve");
          }
        }
      }
      catch (System.Exception e)
      {
        CLogger.Error(e);
      }
    }

    /// <summary>
    /// An iterator: nothing here runs until the result is enumerated, and every new enumeration
    /// rebuilds contactList from scratch.
    /// </summary>
    public IEnumerable<CContact> GetContacts()
    {
      CLogger.InfoLog(filename, "GetContacts()");

      this.contactList = new List<CContactOutlook>();

      var ContactsGuid = SourceContactsOwnerGuid;

      // When no owner was supplied, the first user contact in this directory's domain becomes the
      // owner; if the query finds none, every yielded contact gets a null OwnerGuid.
      if (ContactsGuid == null)
      {
        /*  
         *  contacts gathered by the COM interface come without an owner guid.
         *  as all of them are contacts of the current user, the user of the domain is taken here
        */

        var users = SelleNia.CContext.Database.Queryable<TWS_Database.CContact>()
           .Where(contact => contact.IsUser && contact.DomainGuid == _directory.DomainGuid)
           .Select(contact => new TWS_Database.CContact { Guid = contact.Guid, Emails = contact.Emails })
           .ToArray();
        if(users != null && users.Length > 0)
        {
          ContactsGuid = users[0].Guid;
        }
      }

      // 1.: 
      if (SourceContacts == null)
      {
        /**
        Read all contacts from Outlook, from the default contacts folder and its subfolders
        **/

        foreach (object entry in DefaultContacts.Items)
        {
          ContactItem item = entry as ContactItem;
          // Items in a contacts folder that are not ContactItem objects are skipped rather than
          // treated as errors.
          if (item == null)
          {
            continue;
          }
          CContactOutlook o = getcCContactOutlookFromOutlookrecord(item);
          // A null result means the conversion threw and was logged, so that item is dropped while
          // the remaining items are still read.
          if (o != null)
          {
            contactList.Add(o);
          }
        }

        foreach (Folder folder in DefaultContacts.Folders)
        {
          foreach (object entry in folder.Items)
          {
            ContactItem item = entry as ContactItem;
            if (item == null)
            {
              continue;
            }
            CContactOutlook o = getcCContactOutlookFromOutlookrecord(item);
            if (o != null)
            {
              contactList.Add(o);
            }
          }
        }
      }
      else
      {
        foreach (var item in SourceContacts)
        {
          // Each supplied entry must be a CContactOutlook, or this cast throws; null entries are
          // skipped.
          CContactOutlook o = (CContactOutlook)item;
          if (o != null)
          {
            contactList.Add(o);
          }
        }
      }

      // 2.:
      foreach (CContactOutlook contact in contactList)
      {
        // Must be set before getCurrentContact, because getFieldRawValue reads this field instead
        // of the contact being built.
        this.CurrentOutlookItem = contact;
        var c = getCurrentContact(null);
        c.DirectoryInfos.OwnerGuid = ContactsGuid;
        yield return c;
      }
    }

    /// <summary>
    /// Copies the Outlook fields into a plain object so the rest of the reader no longer touches
    /// the COM item.
    /// </summary>
    private CContactOutlook getcCContactOutlookFromOutlookrecord(ContactItem item)
    {
      try
      {
        CContactOutlook a = new CContactOutlook();

        // The EntryID is stored only as its MD5 hash and becomes the contact's ExternalKey.
        string entryid = TWS_Database.CContactOutlook.getMd5Hash(item.EntryID);

        a.LastName = item.LastName;
        a.FirstName = item.FirstName;
        a.CompanyName = item.CompanyName;

        a.MobileTelephoneNumber = item.MobileTelephoneNumber;
        a.HomeTelephoneNumber = item.HomeTelephoneNumber;
        a.Home2TelephoneNumber = item.Home2TelephoneNumber;
        a.BusinessTelephoneNumber = item.BusinessTelephoneNumber;
        a.Business2TelephoneNumber = item.Business2TelephoneNumber;
        a.AssistantTelephoneNumber = item.AssistantTelephoneNumber;
        a.CompanyMainTelephoneNumber = item.CompanyMainTelephoneNumber;

        a.Email1Address = item.Email1Address;
        a.Email2Address = item.Email2Address;
        a.Email3Address = item.Email3Address;

        a.BusinessAddress = item.BusinessAddress;
        a.HomeAddress = item.HomeAddress;
        a.OtherAddress = item.OtherAddress;

        a.WebPage = item.WebPage;
        a.PersonalHomePage = item.PersonalHomePage;

        a.ExternalKey = entryid;
        return a;
      }
      catch (System.Exception e)
      {
        TWS_Logger.CLogger.ErrorLog(this.filename, e);
        return null;
      }
    }

    /// <summary>
    /// Return the value of the specified property for the current contact
    /// </summary>
    /// <param name="prop">name of the specified property</param>
    /// <returns></returns>
    protected override string getFieldRawValue(string prop, string fieldname, TWS_Database.CContact contact)
    {
      // Pictures are the only field written to disk. Every other field is read by property name
      // from CurrentOutlookItem.
      if (fieldname == "Picture")
      {
        string picture = null;
        if (CurrentOutlookItem.PictureData != null && CurrentOutlookItem.PictureData.Length > 0)
        {
          // The file is named after the database contact's Guid, so a later sync of the same
          // contact overwrites the same file.
          var picture_file = SelleNia.CContext.DataPath + Path.DirectorySeparatorChar + StringLookup.wLjXTP3gch(2766) + Path.DirectorySeparatorChar + contact.Guid + ".jpg";
          // Ticks change on every call, so each sync produces a new URL even when the image bytes
          // are unchanged. For example, the same Guid read twice gives two different version
          // values.
          picture = URL_PICTURE_PREFIX + contact.Guid + "?version=" + DateTime.UtcNow.Ticks;
          File.WriteAllBytes(picture_file, CurrentOutlookItem.PictureData);
        }

        // Null when the current item has no picture data, in which case no file is written.
        return picture;
      }

      return getObjectPropertyValue(CurrentOutlookItem, prop);
    }

    /// <summary>
    /// Does nothing; the Outlook objects stay referenced by the fields after this call.
    /// </summary>
    public void Disconnect()
    {
    }

    /// <summary>
    /// Builds a new CDirectory on every read, so callers may change the result without affecting
    /// later reads.
    /// </summary>
    public CDirectory Template
    {
      get
      {
        CDirectory directory = new CDirectory();
        directory.Name = StringLookup.wLjXTP3gch(15980);
        directory.Priority = 1;
        directory.ServerType = EDirectoryServerType.Outlook;
        directory.ConnectionString = string.Empty;
        directory.Username = string.Empty;
        // Outlook needs no server or credentials here, so the connection string, user name and
        // password are left empty.
        directory.Password = string.Empty;

        directory.Fields = new CContact();
        directory.Fields.Firstname = StringLookup.wLjXTP3gch(15998);
        directory.Fields.Lastname = StringLookup.wLjXTP3gch(16020);
        directory.Fields.Company = StringLookup.wLjXTP3gch(8790);
        directory.Fields.Picture = StringLookup.wLjXTP3gch(16040);

        // Seven phone slots are mapped. One is typed Mobile and the rest Phone, and several slots
        // share the same Key and Label lookups.
        directory.Fields.Phones = new List<CContactInfo>
        {
          new CContactInfo { Key = StringLookup.wLjXTP3gch(16066), Label = StringLookup.wLjXTP3gch(472), Value = StringLookup.wLjXTP3gch(16096), Type = EContactInfoType.Phone },
          new CContactInfo { Key = StringLookup.wLjXTP3gch(16146), Label = StringLookup.wLjXTP3gch(472), Value = StringLookup.wLjXTP3gch(16176), Type = EContactInfoType.Phone },
          new CContactInfo { Key = StringLookup.wLjXTP3gch(16228), Label = StringLookup.wLjXTP3gch(8870), Value = StringLookup.wLjXTP3gch(16268), Type = EContactInfoType.Phone },
          new CContactInfo { Key = StringLookup.wLjXTP3gch(16320), Label = StringLookup.wLjXTP3gch(8950), Value = StringLookup.wLjXTP3gch(16358), Type = EContactInfoType.Phone },
          new CContactInfo { Key = StringLookup.wLjXTP3gch(16414), Label = StringLookup.wLjXTP3gch(7216), Value = StringLookup.wLjXTP3gch(16448), Type = EContactInfoType.Mobile },
          new CContactInfo { Key = StringLookup.wLjXTP3gch(16494), Label = StringLookup.wLjXTP3gch(7270), Value = StringLookup.wLjXTP3gch(16524), Type = EContactInfoType.Phone },
          new CContactInfo { Key = StringLookup.wLjXTP3gch(16566), Label = StringLookup.wLjXTP3gch(7270), Value = StringLookup.wLjXTP3gch(16596), Type = EContactInfoType.Phone }
        };

        directory.Fields.Emails = new List<CContactInfo>
        {
          new CContactInfo { Key = StringLookup.wLjXTP3gch(16640), Label = StringLookup.wLjXTP3gch(7314), Value = StringLookup.wLjXTP3gch(16672), Type = EContactInfoType.Email },
          new CContactInfo { Key = StringLookup.wLjXTP3gch(16702), Label = StringLookup.wLjXTP3gch(7314), Value = StringLookup.wLjXTP3gch(16734), Type = EContactInfoType.Email },
          new CContactInfo { Key = StringLookup.wLjXTP3gch(16764), Label = StringLookup.wLjXTP3gch(7314), Value = StringLookup.wLjXTP3gch(16796), Type = EContactInfoType.Email }
        };

        // The first two address Keys reuse the lookups used for the first and sixth phone Keys.
        directory.Fields.Addresses = new List<CContactInfo>
        {
          new CContactInfo { Key = StringLookup.wLjXTP3gch(16066), Label = StringLookup.wLjXTP3gch(472), Type = EContactInfoType.Address, Value = StringLookup.wLjXTP3gch(9126) },
          new CContactInfo { Key = StringLookup.wLjXTP3gch(16494), Label = StringLookup.wLjXTP3gch(7270), Type = EContactInfoType.Address, Value = StringLookup.wLjXTP3gch(9160) },
          new CContactInfo { Key = StringLookup.wLjXTP3gch(16826), Label = StringLookup.wLjXTP3gch(16858), Type = EContactInfoType.Address, Value = StringLookup.wLjXTP3gch(16876) }
        };

        directory.Fields.Urls = new List<CContactInfo>
        {
          new CContactInfo { Key = StringLookup.wLjXTP3gch(16066), Label = StringLookup.wLjXTP3gch(472), Type = EContactInfoType.Url, Value = StringLookup.wLjXTP3gch(16904) },
          new CContactInfo { Key = StringLookup.wLjXTP3gch(16494), Label = StringLookup.wLjXTP3gch(7270), Type = EContactInfoType.Url, Value = StringLookup.wLjXTP3gch(16922) }
        };

        directory.Fields.DirectoryInfos = new CDirectoryInfos();
        directory.Fields.DirectoryInfos.ExternalKey = StringLookup.wLjXTP3gch(12352);
        // The internal keys reuse the three lookups given as email Values above.
        directory.Fields.DirectoryInfos.InternalKeys = new List<string>(new string[]
        {
          StringLookup.wLjXTP3gch(16672),
          StringLookup.wLjXTP3gch(16734),
          StringLookup.wLjXTP3gch(16796)
        });

        return directory;
      }
    }

    #endregion IAddressSource
  }
}
