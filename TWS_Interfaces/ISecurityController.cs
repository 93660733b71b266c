using System;
using System.Collections.Generic;
using TWS_Constants;
using TWS_Database;

namespace TWS_Interfaces
{
    /// <summary>
    /// Licences, dongle and the licence counts of users in groups and applications.
    /// </summary>
    public interface ISecurityController
    {
        int RemotingTest();
        string GetDongleIdent();
        CLicenceInfos[] GetLicencesStatus();
        int SaveLicenceFile(string content);
        bool CanAddUsersToGroup(string[] guidsUsers, string guidGroup);
        bool CanAddSomeonesToApplication(string[] guidsSomeones, string guidApplication);
        void RemoveUsersFromGroup(string[] guidsUsers, string guidGroup);
        void RemoveSomeonesFromApplication(string[] guidsSomeones, string guidApplication);
        void DeleteGroups(string[] guidsGroups);
        string Uncrypt(string value, string key);
    }
}
