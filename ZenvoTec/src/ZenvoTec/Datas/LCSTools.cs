/*
 * Pulls a number out of a tel-style URI. It returns the ext parameter if one is found, else the
 * tel value, else the input unchanged. CContact.ProfessionalPhone calls it on every read.
 */
using System;

namespace ZenvoTec.Datas
{
    internal static class LCSTools
    {
        public static string lcsFieldURITelExtract(string telURI)
        {
            // Null or empty input returns "", so a never-set ProfessionalPhone reads as "" rather
            // than null.
            if (string.IsNullOrEmpty(telURI)) return string.Empty;

            // The URI is split on ';' and each part is tested in turn, so a later match overwrites
            // an earlier one.
            string[] telURISplit = telURI.Split(";".ToCharArray());

            string[] subTelURISplit;

            string phoneNumber = string.Empty;
            string phoneNumberExt = string.Empty;
            string phoneContext = string.Empty;

            foreach (string value in telURISplit)
            {
                // The test is case-insensitive and matches "ext" anywhere in the part. The key
                // must then equal "ext" exactly after lowering, with either '=' or ':' as
                // separator, so "EXT=45" gives "45" but " ext=45" does not.
                if (value.ToLower().IndexOf("ext") >= 0)
                {
                    subTelURISplit = value.Split("=".ToCharArray());
                    if (subTelURISplit.Length > 1)
                    {
                        if (subTelURISplit[0].ToLower() == "ext") phoneNumberExt = subTelURISplit[1];
                    }

                    subTelURISplit = value.Split(":".ToCharArray());
                    if (subTelURISplit.Length > 1)
                    {
                        if (subTelURISplit[0].ToLower() == "ext") phoneNumberExt = subTelURISplit[1];
                    }
                }
                else if (value.ToLower().IndexOf("tel") >= 0)
                {
                    // "tel:+33140" splits on ':' into "tel" and "+33140". With more colons, only
                    // the text between the first and second colon is taken.
                    subTelURISplit = value.Split(":".ToCharArray());
                    if (subTelURISplit.Length > 1)
                    {
                        if (subTelURISplit[0].ToLower() == "tel") phoneNumber = subTelURISplit[1];
                    }

                    subTelURISplit = value.Split("=".ToCharArray());
                    if (subTelURISplit.Length > 1)
                    {
                        if (subTelURISplit[0].ToLower() == "tel") phoneNumber = subTelURISplit[1];
                    }
                }

                if (value.ToLower().IndexOf("phone-context") >= 0)
                {
                    subTelURISplit = value.Split("=".ToCharArray());
                    if (subTelURISplit.Length > 1)
                    {
                        if (subTelURISplit[0].ToLower() == "phone-context") phoneContext = subTelURISplit[1];
                    }
                }
            }

            // Example: "tel:+33140;ext=1234" returns "1234", "tel:+33140" returns "+33140", and
            // "0140" with no key returns "0140".
            if (phoneNumberExt != string.Empty) return phoneNumberExt;
            if (phoneNumber != string.Empty) return phoneNumber;

            return telURI;
        }
    }
}
