using System;
using System.Collections.Generic;
using TWS_Constants;
using TWS_Database;

namespace TWS_Interfaces
{
    /// <summary>
    /// Session tokens of the users and the fixed tokens of the server's own callers.
    /// </summary>
    public interface ITokensController
    {
        /// <summary>Token of the administration tools.</summary>
        string ADMIN_TOKEN { get; }
        /// <summary>Token of the server's internal calls.</summary>
        string MAGIC_TOKEN { get; }
        /// <summary>Token of the mobile clients.</summary>
        string MOBILE_TOKEN { get; }

        CToken GetMyToken(string username, string password, bool isAdmin);
        CResult<CToken> GetMyToken2(string apiKey, string username, string password, bool isAdmin);
        CResult<CToken> GetMyTokenAdmin(string apiKey, string adminUsername, string adminPassword, string username);
        CResult<CToken> CheckToken(string guidToken);
        CToken GetTokenByUser(string guidUser);
        CContact GetUserByToken(string guidToken, bool throwIfInvalid);
        string GetUserGuidByToken(string guidToken, bool throwIfInvalid = false);
        CContact GetUserByUsername(string username);
    }
}
