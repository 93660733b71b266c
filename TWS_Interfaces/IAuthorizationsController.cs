/*
 * Declares granting, withdrawing and querying rights that link a "who" Guid to a "what" Guid of
 * some EGuidType, with yes/no checks for applications and call logs and a text licences report.
 * Changes return CResult, while lookups return plain Guid arrays, CMiniData or booleans.
 */
using System;
using System.Collections.Generic;
using TWS_Constants;
using TWS_Database;

namespace TWS_Interfaces
{
    /// <summary>
    /// Rights of users (and groups, applications...) on other objects.
    /// </summary>
    public interface IAuthorizationsController
    {
        /// <summary>
        /// skipLicencesCheck defaults to false, so a caller must pass true explicitly to add rights
        /// without the licence check.
        /// </summary>
        CResult AddAuthorizations(CAuthorization[] authorizations, bool skipLicencesCheck = false);
        /// <summary>
        /// Targets rights by who/what pair, whereas DeleteAuthorizations targets them by the Guids
        /// of the authorization records themselves.
        /// </summary>
        CResult RemoveAuthorizations(string[] guidsWho, string guidWhat, EGuidType guidWhatType);
        CResult DeleteAuthorizations(string[] guidsAuthorizations);
        void ClearAuthorizationsCache();

        string[] GetAuthorizedSomethingsGuidsByUser(string guidUser, EGuidType guidSomethingsType);
        string[] GetAuthorizedUsersGuidsBySomething(string guidSomething, EGuidType guidSomethingType);
        /// <summary>
        /// Same lookup as the two-argument overload, with the cache use chosen by the caller.
        /// </summary>
        string[] GetAuthorizedUsersGuidsBySomething(string guidSomething, EGuidType guidSomethingType, bool useCache);
        CMiniData[] GetAuthorizedMiniDataBySomething(EGuidType guidWhatType, string guidWhat, EGuidType[] guidWhoTypes, string guidDomain);

        bool IsUserAuthorizedToApplication(string guidApp, string guidUser);
        bool IsUserAuthorizedToClientApplications(string guidUser, bool allClickToCallApps = false);
        bool IsUserAuthorizedToCallLog(string guidUserRequester, string guidPerson);

        string GenerateLicencesReport();
    }
}
