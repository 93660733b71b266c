/*
 * Supplies the default settings for an Active Directory source and leaves all reading to the LDAP
 * base reader. Template takes the base template and sets server type, connection, filter, page
 * size and a small field map with only names and work email.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using TWS_Constants;
using TWS_Database;
using Telvirex.TWS.GenericClass;

namespace EvlaNex
{
    public class CContactsReaderActiveDirectory : CContactsReaderLdap
    {
        public override CDirectory Template
        {
            get
            {
                CDirectory result = base.Template;

                result.Name = "Active Directory";
                result.Host = "hub.interamt.de";
                result.Port = 389;
                result.ServerType = EDirectoryServerType.ActiveDirectory;
                result.ConnectionString = "ldap://hub.interamt.de:389/ou=A5000,ou=LAND,C=DE";
                result.Username = "admin";
                result.Password = ""; 
                result.Filter = "cn=*";
                // Unlike the other preset, this template also sets a page size of 1000 entries.
                result.PageSize = 1000;

                // Phone, company and picture mappings are left out, so only first name, last name
                // and email are mapped.
                result.Fields = new CContact();
                result.Fields.Firstname = "givenName";
                result.Fields.Lastname = "sn";
                result.Fields.Emails = new List<CContactInfo>();
                result.Fields.Emails.Add(new CContactInfo() { Key = @"EmailWork", Label = "Work", Value = "mail", Type = EContactInfoType.Email });
                result.Fields.DirectoryInfos = new CDirectoryInfos();
                result.Fields.DirectoryInfos.ExternalKey = "dn";
                result.Fields.DirectoryInfos.InternalKeys = new List<string>(new string[] { "mail" });
                return result;
            }
        }
    }
}
