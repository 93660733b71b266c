/*
 * Declares reading all API keys of one company, wrapped in a CResult, and creating a single key of
 * a given type and scope for a named server.
 */
using System;
using System.Collections.Generic;
using TWS_Constants;
using TWS_Database;

namespace TWS_Interfaces
{
    /// <summary>
    /// API keys of the companies.
    /// </summary>
    public interface IApiKeysController
    {
        CResult<CApiKey[]> Get(string guidCompany);
        /// <summary>
        /// Unlike Get, the new key comes back bare, not in a CResult; guidCreator and app default
        /// to null.
        /// </summary>
        CApiKey Create(EApiKeyType type, EApiKeyScope scope, string guidCompany, string serverName, string guidCreator = null, string app = null);
    }
}
