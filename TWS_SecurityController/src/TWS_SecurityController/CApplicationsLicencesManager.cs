/*
 * Declares an empty licence-manager class that has no members yet.
 */
using System.Security.Cryptography;
using TWS_Constants;
using SelleNia;
using TWS_Database;
using TWS_Dongle;
using TWS_Logger;

namespace TWS_SecurityController
{
    public class CApplicationsLicencesManager
    {
    }
}
