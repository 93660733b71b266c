/*
 * Lists, saves and deletes per-domain connection settings (Telenor links, callback groups, A5000
 * and Intelligate directory servers, RCC connections, email configurations) through the shared
 * CContext.Database, and also finds users tied to a PBX link and scans the local Windows services.
 * Every method catches its own exceptions. Result-returning methods copy the message into
 * ErrorMessage, and all of them except DeleteEmailConfigurations also log it. Array and object
 * getters log and return null, so callers must tell null (failure) from an empty array (nothing
 * found). Most saves reject an entity with an empty DomainGuid before touching the database, and
 * only Telenor link changes are announced through the Update controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.ServiceProcess;


using TWS_Constants;
using SelleNia;
using TWS_Interfaces;
using TWS_Database;
using TWS_Logger;

namespace RenleZo
{
  public partial class CAdminController : IAdminController
  {
    //
    // Contact user info methods

    public CResult<string[]> GetUsernamesUsedPbxLink(string guidPbxLink)
    {
      CResult<string[]> res = new CResult<string[]>();
      try
      {
        // Every device of each contact is matched, so a user is returned when any of its devices
        // carries the PBX link; a contact with no devices is not returned.
        res.Result = CContext.Database.Queryable<CContact>().Where(c => c.IsUser &&
                                                                   c.Devices.Any(d => d.PbxLinkGuid == guidPbxLink)).
                                                             Select(c => c.UserInfos.Username).
                                                             ToArray();
        res.ThrowIfError();

      }
      catch (Exception ex)
      {
        // The exception does not reach the caller: it gets a CResult whose ErrorMessage is set and
        // whose Result stays null if the query failed before assignment.
        res.ErrorMessage = ex.Message;
        CLogger.Error(ex);
      }
      return res;
    }


    //
    // Telenor Link controller methods

    public CTelenorLink[] GetTelenorLinksByDomain(string guidDomain)
    {
      // Stays null when the query throws, so null means failure while an empty array means the
      // domain has no Telenor links.
      CTelenorLink[] telenorLinks = null;
      try
      {
        telenorLinks = CContext.Database.Queryable<CTelenorLink>().Where(c => c.DomainGuid == guidDomain).ToArray();
      }
      catch (Exception ex)
      {
        CLogger.Error(ex);
      }
      return telenorLinks;
    }

    public CResult<CTelenorLink> SaveTelenorLink(CTelenorLink telenorLink)
    {
      CResult<CTelenorLink> res = new CResult<CTelenorLink>();
      try
      {
        // A null argument also ends in the catch, because reading DomainGuid throws a
        // NullReferenceException whose message becomes ErrorMessage.
        if (String.IsNullOrEmpty(telenorLink.DomainGuid))
          throw new CTwsException("CAdminController.SaveTelenorLink: no domain");
        // res is replaced by the database's own result, so an error reported by Save travels back
        // inside it without passing through the catch.
        res = CContext.Database.Save<CTelenorLink>(telenorLink);
        // The signal uses the Guid of the object Save returned rather than the argument's, and is
        // skipped when Save returned no object.
        if (res.Result != null)
          CContext.Controllers.Update.SignalUpdate(EUpdateWhat.TelenorLink, res.Result.Guid, true);
      }
      catch (Exception ex)
      {
        res.ErrorMessage = ex.Message;
        CLogger.Error(ex);
      }
      return res;
    }

    public CResult DeleteTelenorLinks(string[] guidsTelenorLinks)
    {
      CResult res = new CResult();
      try
      {
        res = CContext.Database.Delete<CTelenorLink>(guidsTelenorLinks, 10000);
        // If ThrowIfError raises, the deletion signal below is skipped and the catch overwrites
        // ErrorMessage with the exception message.
        res.ThrowIfError();
        // The signal carries the requested guids as given, not a list confirmed as removed.
        CContext.Controllers.Update.SignalUpdate(EUpdateWhat.TelenorLinksDeleted, guidsTelenorLinks);
      }
      catch (Exception ex)
      {
        res.ErrorMessage = ex.Message;
        CLogger.Error(ex);
      }
      return res;
    }


    //
    // Callback Group controller methods

    public CCallbackGroup[] GetCallbackGroupsByDomain(string guidDomain)
    {
      // As with the other getters, null here means the query threw and an empty array means no
      // callback groups exist for the domain.
      CCallbackGroup[] callbackGroups = null;
      try
      {
        callbackGroups = CContext.Database.Queryable<CCallbackGroup>().Where(c => c.DomainGuid == guidDomain).ToArray();
      }
      catch (Exception ex)
      {
        CLogger.Error(ex);
      }
      return callbackGroups;
    }

    public CResult<CCallbackGroup> SaveCallbackGroup(CCallbackGroup callbackGroup)
    {
      CResult<CCallbackGroup> res = new CResult<CCallbackGroup>();
      try
      {
        if (String.IsNullOrEmpty(callbackGroup.DomainGuid))
          throw new CTwsException("CAdminController.SaveCallbackGroup: no domain");
        // Unlike SaveTelenorLink, no update signal follows, so other parts relying on signals will
        // not learn of this change.
        res = CContext.Database.Save<CCallbackGroup>(callbackGroup);
      }
      catch (Exception ex)
      {
        res.ErrorMessage = ex.Message;
        CLogger.Error(ex);
      }
      return res;
    }

    public CResult DeleteCallbackGroups(string[] guidsCallbackGroups)
    {
      CResult res = new CResult();
      try
      {
        // With no ThrowIfError after this call, an error reported by Delete is returned inside res
        // without being logged.
        res = CContext.Database.Delete<CCallbackGroup>(guidsCallbackGroups, 10000);
      }
      catch (Exception ex)
      {
        res.ErrorMessage = ex.Message;
        CLogger.Error(ex);
      }
      return res;
    }

    //
    // Directory server A5000 controller methods

    public CDirectoryServerA5000[] GetDirectoryServersA5000ByDomain(string guidDomain)
    {
      // Stays null when the query throws, so null means failure while an empty array means no
      // A5000 directory servers exist for the domain.
      CDirectoryServerA5000[] directoryServersA5000 = null;
      try
      {
        directoryServersA5000 = CContext.Database.Queryable<CDirectoryServerA5000>().
                                                  Where(c => c.DomainGuid == guidDomain).
                                                  ToArray();
      }
      catch (Exception ex)
      {
        CLogger.Error(ex);
      }
      return directoryServersA5000;
    }

    public CResult<CDirectoryServerA5000> SaveDirectoryServerA5000(CDirectoryServerA5000 directoryServerA5000)
    {
      CResult<CDirectoryServerA5000> res = new CResult<CDirectoryServerA5000>();
      try
      {
        if (String.IsNullOrEmpty(directoryServerA5000.DomainGuid))
          throw new CTwsException("CAdminController.SaveDirectoryServerA5000: no domain");
        res = CContext.Database.Save<CDirectoryServerA5000>(directoryServerA5000);
      }
      catch (Exception ex)
      {
        res.ErrorMessage = ex.Message;
        CLogger.Error(ex);
      }
      return res;
    }

    public CResult DeleteDirectoryServersA5000(string[] guidsDirectoryServersA5000)
    {
      CResult res = new CResult();
      try
      {
        res = CContext.Database.Delete<CDirectoryServerA5000>(guidsDirectoryServersA5000, 10000);
      }
      catch (Exception ex)
      {
        res.ErrorMessage = ex.Message;
        CLogger.Error(ex);
      }
      return res;
    }

    //
    // Directory server Intelligate controller methods

    public CDirectoryServerIntelligate[] GetDirectoryServersIntelligateByDomain(string guidDomain)
    {
      // Stays null when the query throws, so null means failure while an empty array means no
      // Intelligate directory servers exist for the domain.
      CDirectoryServerIntelligate[] directoryServersIntelligate = null;
      try
      {
        directoryServersIntelligate = CContext.Database.Queryable<CDirectoryServerIntelligate>().
                                                        Where(c => c.DomainGuid == guidDomain).
                                                        ToArray();
      }
      catch (Exception ex)
      {
        CLogger.Error(ex);
      }
      return directoryServersIntelligate;
    }

    public CResult<CDirectoryServerIntelligate> SaveDirectoryServerIntelligate(CDirectoryServerIntelligate directoryServerIntelligate)
    {
      CResult<CDirectoryServerIntelligate> res = new CResult<CDirectoryServerIntelligate>();
      try
      {
        if (String.IsNullOrEmpty(directoryServerIntelligate.DomainGuid))
          throw new CTwsException("CAdminController.SaveDirectoryServerIntelligate: no domain");
        res = CContext.Database.Save<CDirectoryServerIntelligate>(directoryServerIntelligate);
      }
      catch (Exception ex)
      {
        res.ErrorMessage = ex.Message;
        CLogger.Error(ex);
      }
      return res;
    }

    public CResult DeleteDirectoryServersIntelligate(string[] guidsDirectoryServersIntelligate)
    {
      CResult res = new CResult();
      try
      {
        res = CContext.Database.Delete<CDirectoryServerIntelligate>(guidsDirectoryServersIntelligate, 10000);
      }
      catch (Exception ex)
      {
        res.ErrorMessage = ex.Message;
        CLogger.Error(ex);
      }
      return res;
    }






    //
    // RCC Connection controller methods

    public CRccConnection[] GetRccConnectionsByDomain(string guidDomain)
    {
      CRccConnection[] rccConnections = null;
      try
      {
        // Filtering is by exact DomainGuid match, so a null or empty guidDomain only finds rows
        // stored with that same value.
        rccConnections = CContext.Database.Queryable<CRccConnection>().Where(c => c.DomainGuid == guidDomain).ToArray();
      }
      catch (Exception ex)
      {
        CLogger.Error(ex);
      }
      return rccConnections;
    }

    public CResult<CRccConnection> SaveRccConnection(CRccConnection rccConnection)
    {
      CResult<CRccConnection> res = new CResult<CRccConnection>();
      try
      {
        if (String.IsNullOrEmpty(rccConnection.DomainGuid))
          throw new CTwsException("CAdminController.SaveRccConnection: no domain");
        res = CContext.Database.Save<CRccConnection>(rccConnection);
      }
      catch (Exception ex)
      {
        res.ErrorMessage = ex.Message;
        CLogger.Error(ex);
      }
      return res;
    }

    public CResult DeleteRccConnections(string[] guidsRccConnections)
    {
      CResult res = new CResult();
      try
      {
        res = CContext.Database.Delete<CRccConnection>(guidsRccConnections, 10000);
      }
      catch (Exception ex)
      {
        res.ErrorMessage = ex.Message;
        CLogger.Error(ex);
      }
      return res;
    }

    //
    // Email configurations methods

    public CEmailConfiguration GetEmailConfigurationByApplicationShortName(string applicationShortName, string guidDomain)
    {
      CEmailConfiguration emailConfiguration = null;
      try
      {
        // Any exception from this lookup or from the query below is logged and gives null, the
        // same value FirstOrDefault gives when nothing matches, so callers cannot tell the two
        // apart.
        var application = GetApplicationByShortName(applicationShortName);

        // If several configurations share a domain and application, only the first one the query
        // yields is returned.
        emailConfiguration = CContext.Database.Queryable<CEmailConfiguration>().
                               Where(c => c.DomainGuid == guidDomain &&
                                          c.ApplicationGuid == application.Guid).
                               FirstOrDefault();
      }

      catch (Exception ex)
      {
        CLogger.Error(ex);
      }
      return emailConfiguration;
    }

    public CResult<CEmailConfiguration> SaveEmailConfiguration(CEmailConfiguration emailConfiguration)
    {
      CResult<CEmailConfiguration> res = new CResult<CEmailConfiguration>();
      try
      {
        // Unlike the other saves, there is no DomainGuid check, so an email configuration without
        // a domain is passed straight to the database.
        res = CContext.Database.Save<CEmailConfiguration>(emailConfiguration);
      }
      catch (Exception ex)
      {
        res.ErrorMessage = ex.Message;
        CLogger.Error(ex);
      }
      return res;
    }

    public CResult DeleteEmailConfigurations(string[] guidsEmailConfigurations)
    {
      CResult res = new CResult();
      try
      {
        res = CContext.Database.Delete<CEmailConfiguration>(guidsEmailConfigurations, 10000);
        // Errors reported by Delete are raised here so that they end up in ErrorMessage through
        // the catch below.
        res.ThrowIfError();
      }
      catch (Exception ex)
      {
        // This catch only records the message and does not call CLogger, so failed deletions leave
        // no log entry.
        res.ErrorMessage = ex.Message;
      }
      return res;
    }

    public CTwsService[] GetServicesStatus()
    {
      try
      {
        // Covers every service installed on the local machine. Callers need rights to query the
        // service control manager, and a failure ends in the catch.
        ServiceController[] services = ServiceController.GetServices();
        List<CTwsService> twsServices = new List<CTwsService>();
        foreach (ServiceController service in services)
        {
          // ServiceName is tested first, so a service whose two names both start with "TWS" is
          // listed once under its ServiceName. The default StartsWith is case-sensitive, so a name
          // such as "twsAgent" is not matched.
          if (service.ServiceName.StartsWith("TWS"))
          {
            twsServices.Add(new CTwsService() { Name = service.ServiceName, Status = service.Status });
          }
          else if (service.DisplayName.StartsWith("TWS"))
          {
            twsServices.Add(new CTwsService() { Name = service.DisplayName, Status = service.Status });
          }
        }
        return twsServices.ToArray();
      }
      catch (Exception ex)
      {
        CLogger.Error(ex);
        // Returns null rather than an empty array on failure, so an empty array means no matching
        // services were found.
        return null;
      }
    }
  }
}
