using System;
using System.Collections.Generic;
using System.Linq;

using EvlaNex;
using TWS_Database;
using TWS_Constants;
using SelleNia;
using TWS_Logger;

using System.Net;
using System.IO;

using Newtonsoft.Json.Linq;

namespace Zimbra.Contacts
{
  class ZimbraContactsReader : CContactsReaderBase, IContactsReader
  {
    #region Fields

    protected string UncryptKey;

    //lazy init
    private CContactZimbra _currentContact;

    #endregion

    #region Methods

    public void Connect()
    {
    }


    public void OpenDatabase()
    {
    }

    private List<CContactZimbra> FetchContactsFromServer(string url, string username, NetworkCredential credential, string ownerGuid)
    {
      List<CContactZimbra> contactsList = new List<CContactZimbra>();

      try
      {
        // The URL template carries a "{username}" placeholder that is filled per call. "&fmt=json"
        // is appended afterwards, so the configured host must already contain a query string, as
        // the template's "?…&id=~" does.
        url = url.Replace("{username}", username);

        CLogger.InfoLog(filename, "HTTPS-Abfrage: " + url + "&fmt=json");

        // Create a request using a URL that can receive a post. 
        WebRequest request = WebRequest.Create(url + "&fmt=json");

        request.PreAuthenticate = true;
        request.Credentials = credential;

        // Get the response.
        HttpWebResponse response = (HttpWebResponse)request.GetResponse();

        // Get the stream containing content returned by the server.
        using (StreamReader reader = new StreamReader(response.GetResponseStream()))
        {
          // Read the content.
          string responseFromServer = reader.ReadToEnd();

          JObject jContactMessage = JObject.Parse(responseFromServer);
          // A response without a "cn" array yields an empty list rather than an error.
          if (jContactMessage["cn"] != null)
          {
            JArray contacts = (JArray)((JToken)jContactMessage).SelectToken("cn");

            for (int i = 0; i < contacts.Count; i++)
            {
              CContactZimbra contactZimbra = new CContactZimbra();

              contactZimbra.LastName = (string)jContactMessage["cn"][i]["_attrs"]["lastName"];

              contactZimbra.FirstName = (string)jContactMessage["cn"][i]["_attrs"]["firstName"];

              contactZimbra.CompanyName = (string)jContactMessage["cn"][i]["_attrs"]["company"];

              contactZimbra.HomeTelephoneNumber = (string)jContactMessage["cn"][i]["_attrs"]["homePhone"];

              contactZimbra.BusinessTelephoneNumber = (string)jContactMessage["cn"][i]["_attrs"]["workPhone"];

              contactZimbra.MobileTelephoneNumber = (string)jContactMessage["cn"][i]["_attrs"]["mobilePhone"];

              contactZimbra.AssistantTelephoneNumber = (string)jContactMessage["cn"][i]["_attrs"]["assistantPhone"];

              contactZimbra.CompanyMainTelephoneNumber = (string)jContactMessage["cn"][i]["_attrs"]["companyPhone"];

              contactZimbra.Email1Address = (string)jContactMessage["cn"][i]["_attrs"]["email"];

              contactZimbra.Email2Address = (string)jContactMessage["cn"][i]["_attrs"]["email2"];

              // The server's "id" becomes the external key, matching the template's ExternalKey of
              // "id".
              contactZimbra.ExternalKey = (string)jContactMessage["cn"][i]["id"];

              contactZimbra.OwnerGuid = ownerGuid;

              CLogger.InfoLog(filename, contactZimbra.LastName);

              contactsList.Add(contactZimbra);
            }
          }
        }
      }
      catch (WebException webEx)
      {
        // A failed HTTP call is recorded against the owner's collaboration info so the failure can
        // be tracked per account. For the common account the owner GUID is null.
        var collabInfos = CContext.Controllers.Contacts.GetCollaborationInfo(ownerGuid, EServerType.Zimbra);
        if (collabInfos != null)
          CContext.Controllers.Contacts.FailedConnectWithCollaborationInfo(collabInfos, webEx);

        CLogger.ErrorLog(filename, webEx);
      }
      catch (Exception ex)
      {
        // Error
        CLogger.ErrorLog(filename, ex);
      }

      // The method never returns null. Any failure leaves a partial or empty list, so callers can
      // AddRange without checks.
      return contactsList;
    }

    public NetworkCredential GetCredentials(string ownerGuidForCredencials)
    {
      NetworkCredential credential = new NetworkCredential();
      credential.UserName = _directory.Username;
      // The directory's own login is the fallback, decrypted with a null key. A collaboration
      // record for the owner overrides it below, decrypted with UncryptKey instead.
      credential.Password = CHelps.Uncrypt(_directory.Password, null);

      try
      {
        var collabInfos = CContext.Controllers.Contacts.GetCollaborationInfo(ownerGuidForCredencials, EServerType.Zimbra);
        if (collabInfos != null)
        {
          credential.UserName = collabInfos.Username;
          credential.Password = CHelps.Uncrypt(collabInfos.Password, UncryptKey);
        }
      }
      catch (Exception ex)
      {
        // A lookup failure is only logged, so the directory login is still returned.
        CLogger.ErrorLog(filename, ex);
      }

      return credential;
    }

    /// <summary>
    /// This is an iterator, so nothing is fetched until the caller starts enumerating. Exceptions
    /// from the owner query surface at that point, not when the method is called.
    /// </summary>
    public IEnumerable<CContact> GetContacts()
    {
      List<CContactZimbra> contactsList = new List<CContactZimbra>();             // all contacts from zimbra server

      // load public imported contacts from zimbra server
      if (_directory.Type == EDirectoryType.CollaborationUser)
      {
        CContact[] ownerInfos = null;

        if (string.IsNullOrWhiteSpace(SourceContactsOwnerGuid))
        {
          // Without a fixed owner, every user in this directory's domain that has e-mails is
          // imported, one server request each.
          ownerInfos = (from p in CContext.Database.Queryable<CContact>()
                     where p.IsUser == true && p.Emails != null 
                       && p.DomainGuid == _directory.DomainGuid
                     select new CContact { Guid = p.Guid, Emails = p.Emails }).ToArray();
        }
        else
        {
          // With a fixed owner, only that contact's address book is imported.
          ownerInfos = (from p in CContext.Database.Queryable<CContact>()
                        where p.Guid == this.SourceContactsOwnerGuid
                        select new CContact { Guid = p.Guid, Emails = p.Emails }).ToArray();
        }

        foreach (var ownerInfo in ownerInfos)
        {
          try
          {
            CLogger.InfoLog(filename, "Import contacts with owner: {0}", ownerInfo.UserInfos.Username);
            // The first attempt uses the owner's full first e-mail address as the username.
            List<CContactZimbra> contactsListUserSpecific = FetchContactsFromServer(this._directory.Host, ownerInfo.Emails[0].Value, GetCredentials(ownerInfo.Guid), ownerInfo.Guid);

            // An empty result, whether no contacts or a swallowed error, triggers a retry with
            // only the local part. For example, "a.b@host" is retried as "a.b".
            if ((contactsListUserSpecific == null || contactsListUserSpecific.Count == 0) && ownerInfo.Emails != null && ownerInfo.Emails.Count > 0)
            {
              // versuche mit EmailAdresse
              CLogger.InfoLog(filename, "prufe Version 'NetID@uni-belsarix.de' nicht gefunden : {0} / {1}", ownerInfo.UserInfos.Username, ownerInfo.Emails[0].Value);
              string username = ownerInfo.Emails[0].Value.Split('@')[0];
              CLogger.InfoLog(filename, "prufe Version '{0}'", username);
              contactsListUserSpecific = FetchContactsFromServer(_directory.Host, username, GetCredentials(ownerInfo.Guid), ownerInfo.Guid);
            }

            // An owner whose fetch throws here is skipped, and the remaining owners are still
            // imported.
            contactsList.AddRange(contactsListUserSpecific);
          }
          catch (Exception ex)
          {
            CLogger.ErrorLog(filename, ex);
          }
        }
      }
      else if (_directory.Type == EDirectoryType.Common)
      {
        CLogger.Info("Import contacts with defined.");
        // The common account fetches with the directory's own username. The empty owner GUID makes
        // GetCredentials fall back to the directory login unless a collaboration record matches
        // it, and the contacts get no owner.
        List<CContactZimbra> contactsListCommon = FetchContactsFromServer(_directory.Host, this._directory.Username, GetCredentials(String.Empty), null);

        if (contactsListCommon != null && contactsListCommon.Count > 0)
        {
          CLogger.Info(String.Concat("Read ", contactsListCommon.Count, " contacts assigned with Zimbra."));
        }
        else
        {
          CLogger.Info("Read no contacts assined with Zimbra.");
        }

        contactsList.AddRange(contactsListCommon);
      }

      if (contactsList != null)
      {
        foreach (var contactZimbra in contactsList)
        {
          // This must be set before getCurrentContact, because getFieldRawValue reads field values
          // from _currentContact rather than from its parameters.
          this._currentContact = contactZimbra;

          CContact contact = getCurrentContact(contactZimbra.OwnerGuid);
          if (this._directory.Type == EDirectoryType.CollaborationUser)
          {
            // Ownership is attached only for per-user imports. Common contacts stay unowned.
            contact.DirectoryInfos.OwnerGuid = contactZimbra.OwnerGuid;
          }

          yield return contact;
        }
      }
    }

    protected override string getFieldRawValue(string fieldName, string attrbuteName, CContact currentContact)
    {
      // The field name is resolved as a property name on the current server contact. The attribute
      // name and the passed contact are not used.
      string sReturn = getObjectPropertyValue(this._currentContact, fieldName);

      return sReturn;
    }

    public void Disconnect()
    {
    }

    public CDirectory Template
    {
      get
      {
        CDirectory template = new CDirectory();
        template.Name = "Zimbra";
        // The host includes a query string so that "&fmt=json" can be appended directly.
        template.Host = "https://append-your-testsystem-url-here.edu/service/home/email?auth=co&limit=10&id=~";
        template.Priority = 1;
        template.ServerType = EDirectoryServerType.Zimbra;
        template.ConnectionString = String.Empty;
        template.Username = String.Empty;
        template.Password = String.Empty;

        template.Fields = new CContact();
        template.Fields.Firstname = "firstName";
        template.Fields.Lastname = "lastName";
        template.Fields.Company = "company";

        template.Fields.Phones = new List<CContactInfo>();
        template.Fields.Phones.Add(new CContactInfo
        {
          Key = "workPhone",
          Label = "Work",
          Value = "Lang",
          Type = EContactInfoType.Phone,
        });

        template.Fields.Phones.Add(new CContactInfo
        {
          Key = "workPhone",
          Label = "Other",
          Value = "Lang",
          Type = EContactInfoType.Phone,
        });
        template.Fields.Phones.Add(new CContactInfo
        {
          Key = "mobilePhone",
          Label = "Mobile",
          Value = "Lang",
          Type = EContactInfoType.Phone,
        });

        template.Fields.Phones.Add(new CContactInfo
        {
          Key = "companyPhone",
          Label = "Fix",
          Value = "Zimbra_userInfo_passwordString",
          Type = EContactInfoType.Fax,
        });

        template.Fields.Phones.Add(new CContactInfo
        {
          Key = "homePhone",
          Label = "Home",
          Value = "Lang",
          Type = EContactInfoType.Phone,
        });

        template.Fields.Emails = new List<CContactInfo>();
        template.Fields.Emails.Add(new CContactInfo
        {
          Key = "email",
          Label = "Work",
          Value = "email",
          Type = EContactInfoType.Email,
        });

        template.Fields.Emails.Add(new CContactInfo
        {
          Key = "email2",
          Label = "Work",
          Value = "email2",
          Type = EContactInfoType.Email,
        });

        template.Fields.DirectoryInfos = new CDirectoryInfos();
        // The Key values match the attribute names read from "_attrs" in FetchContactsFromServer.
        template.Fields.DirectoryInfos.ExternalKey = "id";
        template.Fields.DirectoryInfos.InternalKeys = new List<string>(new string[]{
          "email",
          "email2"
        });

        return template;
      }
    }


    #endregion

    #region Constructor Destructor

    public ZimbraContactsReader()
      : base()
    {
      // This key decrypts the per-owner passwords from the collaboration info.
      this.UncryptKey = "Zimbra";
    }
    #endregion
  }
}
