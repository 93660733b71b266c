using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    /// <summary>
    /// Contact as read from an Outlook address book before it is turned into a CContact.
    /// </summary>
    [DataContract]
    public class CContactOutlook
    {
        [DataMember]
        public string ExternalKey { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string MobileTelephoneNumber { get; set; }
        [DataMember]
        public string HomeTelephoneNumber { get; set; }
        [DataMember]
        public string Home2TelephoneNumber { get; set; }
        [DataMember]
        public string BusinessTelephoneNumber { get; set; }
        [DataMember]
        public string Business2TelephoneNumber { get; set; }
        [DataMember]
        public string AssistantTelephoneNumber { get; set; }
        [DataMember]
        public string CompanyMainTelephoneNumber { get; set; }
        [DataMember]
        public string Email1Address { get; set; }
        [DataMember]
        public string Email2Address { get; set; }
        [DataMember]
        public string Email3Address { get; set; }
        [DataMember]
        public string BusinessAddress { get; set; }
        [DataMember]
        public string HomeAddress { get; set; }
        [DataMember]
        public string OtherAddress { get; set; }
        [DataMember]
        public string WebPage { get; set; }
        [DataMember]
        public string PersonalHomePage { get; set; }
        [DataMember]
        public byte[] PictureData { get; set; }

        /// <summary>
        /// Hex MD5 hash of a string (lower case), used as a stable external key.
        /// </summary>
        public static string getMd5Hash(string input)
        {
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                byte[] data = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(input ?? string.Empty));
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                for (int i = 0; i < data.Length; i++)
                    sb.Append(data[i].ToString("x2"));
                return sb.ToString();
            }
        }
    }
}
