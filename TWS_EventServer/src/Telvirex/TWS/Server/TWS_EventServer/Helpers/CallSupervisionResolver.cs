/*
 * Resolves caller contact details for call-supervision events and, separately, builds a map from
 * supervising users to the users whose calls they may see. Two kinds of entries share the
 * process-wide MemoryCache.Default. "REC_" entries are written by AddCSResolveID and record when
 * resolution was requested for a user and device. "CONTACT_" entries hold a resolved contact plus
 * the object used as a lock. ResolveCallSupervision2 resolves the contact through that cache or
 * Contacts.Resolve under a per-key lock, copies the name fields into the event's first user, and
 * calls the supplied delegate only if a matching REC_ entry exists and is not newer than the
 * event's creation time. A request therefore has to be registered with AddCSResolveID within the
 * preceding ten seconds, or the event is logged as a duplicate and not forwarded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Runtime.Caching;
using System.Runtime.CompilerServices;

using Telvirex.TWS.GenericClass;
using TWS_Sockets;

using TWS_Database;
using TWS_Constants;
using TWS_Logger;
using Telvirex.TWS.Server.TWS_EventServer;
using SelleNia;

namespace Telvirex.TWS.Server.TWS_EventServer.Helpers
{
    public class CallSupervisionResolver
    {
      /// <summary>
      /// Backing field for Instance. The getter creates it lazily on first access, without any
      /// locking.
      /// </summary>
      private static CallSupervisionResolver mthis;

      /// <summary>
      /// The process-wide default cache. Every entry this class writes goes here, so the "REC_" and
      /// "CONTACT_" key prefixes keep the two entry kinds from colliding.
      /// </summary>
      private static ObjectCache memoryCacheDefaultInstance = MemoryCache.Default;

      /// <summary>
      /// Lifetime in milliseconds (120000 = 2 minutes) of a cached contact. checkForContactInCache
      /// renews it on each hit. Changing this public static affects only entries set afterwards.
      /// </summary>
      public static int TIMERINTERVALL = 120000;

      /// <summary>
      /// Lifetime in milliseconds (10000 = 10 seconds) of a REC_ registration written by
      /// AddCSResolveID. Once it expires, CheckFordoubleUniqueRecognitionLogDate returns false for
      /// that user and device.
      /// </summary>
      public static int TIMERINTERVALLCALLS = 10000;

      public static CallSupervisionResolver Instance
          {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get 
            {
              if( mthis == null )
              {
                mthis = new CallSupervisionResolver();
              }
              return mthis;
            }
          }

      #region "Constructor/Destroctor"

      [MethodImpl( MethodImplOptions.NoInlining )]
      public CallSupervisionResolver()
      {
      }

      #endregion

      #region "Methods"

      /// <summary>
      /// Returns supervisor user guid → supervised user guids. It finds the global parameter by
      /// name, then gathers its targeted parameters for every domain of every company. Each
      /// targeted parameter's Value names a group in its domain, and that group's members become
      /// owners. The targeted party (user, group or domain) gives the supervised users. If the
      /// parameter row is missing, an empty dictionary is returned.
      /// </summary>
      [MethodImpl( MethodImplOptions.NoInlining )]
      public static Dictionary<string, string[]> GetAuthorizationsForSupervisionInformation()
      {
        Dictionary<string, string[]> retVal = new Dictionary<string, string[]>();

        List<CTargetedParameter> listTPForCallSupervision = new List<CTargetedParameter>();

        // Matched by exact name. If no parameter row exists, the whole collection step is skipped
        // and the result stays empty.
        CParameter verifyCallSupervisionInformations = CContext.Database.Queryable<CParameter>().Where( t => t.Name == "supervision.licence.allowseecallinformation" ).FirstOrDefault();
        if( verifyCallSupervisionInformations != null )
        {
          CCompany[] aktcompanies = CContext.Controllers.Admin.GetCompanies();

          // Checking the parameter supervision.licence.allowseecallinformation
          if( aktcompanies != null )
          {
            // Sorting by company name and then domain name fixes the order in which targeted
            // parameters are collected, and so the order in which supervised guids are merged for
            // an owner.
            foreach( CCompany aktCompany in aktcompanies.OrderBy( t => t.Name ) )
            {
              // Firstly get all the domains that are related to the company from the database
              CDomain[] aktDomains = CContext.Controllers.Admin.GetDomainsByCompany( aktCompany.Guid );
              if( aktDomains != null )
              {
                foreach( CDomain aktDomain in aktDomains.OrderBy( t => t.Name ) )
                {
                  // Firstly the targeted parameters that affect the company supervision.licence.allowseecallinformation parameter are needed 
                  CTargetedParameter[] currentTPForCallSupervision = CContext.Controllers.Parameters.GetTargetedParametersByParameter( verifyCallSupervisionInformations.Guid, aktDomain.Guid );
                  // Null or empty results for a domain are simply skipped, so a domain without
                  // targeted parameters contributes nothing.
                  if( currentTPForCallSupervision != null && currentTPForCallSupervision.Length > 0 )
                  {
                    listTPForCallSupervision.AddRange( currentTPForCallSupervision );
                  }
                }
              }
            }
          }

          // Secondly get all the users that have the permissions to see the call supervision information from a company
          if( listTPForCallSupervision.Count > 0 )
          {
            foreach( CTargetedParameter aktTPForCallSupervision in listTPForCallSupervision )
            {
              // A targeted parameter with an empty Value names no owner group and is ignored.
              if( !string.IsNullOrEmpty( aktTPForCallSupervision.Value ) )
              {
                string[] userGuidResults = null;

                string[] userGuidOwnersResults = null;

                // Finds the user group
                var userGuidsFinder = CContext.Database.Queryable<CGroup>().Where( t => t.Name.ToLower() == aktTPForCallSupervision.Value.ToLower() && t.DomainGuid == aktTPForCallSupervision.DomainGuid ).FirstOrDefault();
                // The owner group is matched by case-insensitive name within the targeted
                // parameter's domain. If no such group exists, both result arrays stay null and
                // nothing is added for this entry.
                if( userGuidsFinder != null )
                {
                  // Gets the users by group that have the permission to see other user call
                  userGuidOwnersResults = CContext.Controllers.Admin.GetUsersGuidsByGroup( userGuidsFinder.Guid );

                  // GuidWho is read according to GuidWhoType. A user gives at most one guid, a
                  // group gives its members, and a domain gives every contact flagged IsUser in
                  // it. Any other type leaves userGuidResults null.
                  if( aktTPForCallSupervision.GuidWhoType == EGuidType.User )
                  {
                    var userGuidFinder = CContext.Database.Queryable<CContact>().Where( t => t.Guid == aktTPForCallSupervision.GuidWho ).FirstOrDefault();
                    if( userGuidFinder != null )
                    {
                      userGuidResults = new string[] { userGuidFinder.Guid };
                    }
                  }
                  else
                    if( aktTPForCallSupervision.GuidWhoType == EGuidType.Group )
                    {
                      var groupFinder = CContext.Database.Queryable<CGroup>().Where( t => t.Guid == aktTPForCallSupervision.GuidWho ).FirstOrDefault();
                      if( groupFinder != null )
                      {
                        userGuidResults = CContext.Controllers.Admin.GetUsersGuidsByGroup( groupFinder.Guid );
                      }
                    }
                    else
                      if( aktTPForCallSupervision.GuidWhoType == EGuidType.Domain )
                      {
                        // Firstly check if the domain still exists
                        var domainGuidFinder = CContext.Database.Queryable<CDomain>().Where( t => t.Guid == aktTPForCallSupervision.GuidWho ).FirstOrDefault();
                        if( domainGuidFinder != null )
                        {
                          // The user contacts that have the domain guid
                          // Select user contacts from table
                          var usersGuid = ( from c
                                              in CContext.Database.Queryable<CContact>()
                                            where c.IsUser && c.DomainGuid == domainGuidFinder.Guid
                                            select c.Guid );

                          // An existing domain with no user contacts leaves userGuidResults null,
                          // and the entry then adds nothing.
                          if( usersGuid != null && usersGuid.Count() > 0 )
                          {
                            userGuidResults = usersGuid.ToArray();
                          }
                        }
                      }
                }

                // An entry is recorded only when it has both at least one owner and at least one
                // supervised user.
                if( ( userGuidOwnersResults != null && userGuidOwnersResults.Length > 0 ) && ( userGuidResults != null && userGuidResults.Length > 0 ) )
                {
                  foreach( string ownerGuid in userGuidOwnersResults )
                  {
                    if( !retVal.ContainsKey( ownerGuid ) )
                    {
                      retVal.Add( ownerGuid, userGuidResults );
                    }
                    else
                    {
                      // Merges with earlier entries for the same owner without duplicates. For
                      // example, [u1,u2] merged with [u2,u3] becomes [u1,u2,u3].
                      retVal[ownerGuid] = retVal[ownerGuid].Union( userGuidResults ).ToArray();
                    }
                  }
                }
              }
            }
          }
        }

        return retVal;
      }

      /// <summary>
      /// /Adds a parameter to cache to resolve calls
      /// </summary>
      /// <param name="userguid"></param>
      /// <param name="csEvent"></param>
      /// <param name="isPO"></param>
      [MethodImpl( MethodImplOptions.NoInlining )]
      public DateTime AddCSResolveID( string userguid, CGenericConnectionSupervision csEvent, bool isPO = false )
      {
        // Stays DateTime.MinValue when userguid is empty, which tells the caller nothing was
        // registered.
        DateTime test = DateTime.MinValue;
        if( !string.IsNullOrEmpty( userguid ) )
        {
          // The same user, device and isPO flag always give the same key, so a later call replaces
          // the earlier registration and moves its timestamp forward.
          string cacheKey = getUniqueKey( userguid, csEvent, isPO );
          
          // The first slot holds the key itself. CheckFordoubleUniqueRecognitionLogDate compares
          // it with the key it looks up, and the third slot is the registration time.
          TItem<string, System.Threading.Timer, DateTime> ci = new TItem<string, System.Threading.Timer, DateTime>( cacheKey, null, DateTime.Now );
          memoryCacheDefaultInstance.Set( cacheKey, ci, DateTimeOffset.Now.AddMilliseconds( TIMERINTERVALLCALLS ) );
          // Reads back the item just stored and returns its registration time, which is the value
          // that later events are compared against.
          test = ( (TItem<string, System.Threading.Timer, DateTime>)memoryCacheDefaultInstance.Get( cacheKey ) ).Date;
          CLogger.Info( "TWS_EventServer:CallSupervisionResolver:AddCSResolveID : UniqueID:" + cacheKey + " : CacheCount:" + memoryCacheDefaultInstance.GetCount() );
        }
        return test;
      }

      /// <summary>
      /// Returns true only when a REC_ entry exists for this user and device, its stored key
      /// matches, and its registration time is at or before the event's creation time. Example: a
      /// registration at 10:00:00.500 and an event created at 10:00:00.400 give false, while an
      /// event created at 10:00:00.600 gives true.
      /// </summary>
      [MethodImpl( MethodImplOptions.NoInlining )]
      private bool CheckFordoubleUniqueRecognitionLogDate( string userGuid, string publicUserNumber, CGenericConnectionSupervision ev, DateTime creationdateEventServerTime, bool isPO = false )
      {
        bool retval = false;

        CLogger.Info( memberAccess( userGuid, publicUserNumber, ev ) +"creationdateEventServerTime:" + creationdateEventServerTime.TimeOfDay.Hours.ToString() + ":"+ creationdateEventServerTime.TimeOfDay.Minutes.ToString() + ":" + creationdateEventServerTime.TimeOfDay.Seconds.ToString() + ":" + creationdateEventServerTime.TimeOfDay.Milliseconds.ToString() + ":");

        // Empty userGuid, or no unexpired entry, leaves the result false, and the event is then
        // treated as a duplicate by the caller.
        if( !string.IsNullOrEmpty( userGuid ) )
        {

          string cacheKey = getUniqueKey( userGuid, ev, isPO );
          
          if( memoryCacheDefaultInstance.Contains( cacheKey ) )
          {
            TItem<string, System.Threading.Timer, DateTime> ci = (TItem<string, System.Threading.Timer, DateTime>)memoryCacheDefaultInstance.Get( cacheKey );
            retval = ( ci.Obj == cacheKey && ci.Date <= creationdateEventServerTime );
            CLogger.Info( "retval:" + retval.ToString() + ":"+ memberAccess( userGuid, publicUserNumber, ev )  +"ci.Obj:" + ci.Obj + ".cacheKey:" + cacheKey + ":Item.CallSupervisionResolver.creationdateCacheItem:"+ci.Date.TimeOfDay.Hours.ToString() + ":" + ci.Date.TimeOfDay.Minutes.ToString() + ":" + ci.Date.TimeOfDay.Seconds.ToString() + ":" + ci.Date.TimeOfDay.Milliseconds.ToString() + ":", new object[] { creationdateEventServerTime.TimeOfDay.Hours.ToString() + ":" + creationdateEventServerTime.TimeOfDay.Minutes.ToString() + ":" + creationdateEventServerTime.TimeOfDay.Seconds.ToString() + ":" + creationdateEventServerTime.TimeOfDay.Milliseconds.ToString() + "" });
          }
        }
        return retval;
      }

      /// <summary>
      /// Builds the REC_ key. Example: user "u1", device "200" and isPO false give "REC_,u1,200",
      /// while isPO true gives "REC_isPO,u1,200". A null event gives an empty string.
      /// </summary>
      [MethodImpl( MethodImplOptions.NoInlining )]
      private string getUniqueKey( string userGuid, CGenericConnectionSupervision ev, bool isPO = false )
      {
        string retVal = "";
        if( ev != null )
        {
          retVal = "REC_" + (isPO ? "isPO" : "") + "," + userGuid + "," + ev.m_deviceNumber;
        }
        return retVal;
      }

      /// <summary>
      /// Formats user guid, public number, connection id, state, device number and the first user's
      /// public number into one comma-separated prefix used in the log lines.
      /// </summary>
      [MethodImpl( MethodImplOptions.NoInlining )]
      private string memberAccess( string userGuid, string publicUserNumber, CGenericConnectionSupervision ev)
      { 
        string retVal = "";
        if( ev != null )
        {
          string firstUserNumber = ( ev.m_Users != null && ev.m_Users.Length > 0 && ev.m_Users[0] != null && !string.IsNullOrEmpty( ev.m_Users[0].m_publicUserNumber ) ? ev.m_Users[0].m_publicUserNumber : "" );
          retVal = string.Concat( userGuid, " , ",publicUserNumber, ", ", ev.m_connectionId, ", ", ev.m_currentState, ",", ev.m_deviceNumber, ",", firstUserNumber );
        }    
        return retVal;
      }

      /// <summary>
      /// Returns the contact cached for this user, device and first-user number, or null. A hit
      /// re-sets the entry with a fresh TIMERINTERVALL expiry, so contacts in use stay cached. A
      /// placeholder entry created by getLockObj has a null contact and also yields null.
      /// </summary>
      [MethodImpl( MethodImplOptions.NoInlining )]
      private CContact checkForContactInCache( string userGuid, string publicUserNumber, CGenericConnectionSupervision ev)
      {
        CContact retVal = null;
        if( !string.IsNullOrEmpty( userGuid ) )
        {
          string cacheKey = getUniqueKeyForContactCache( userGuid, ev );
          if( memoryCacheDefaultInstance.Contains( cacheKey ) )
          {
            TItem<CContact, System.Threading.Timer, object> ci = (TItem<CContact, System.Threading.Timer, object>)memoryCacheDefaultInstance.Get( cacheKey );
            retVal = ci.Obj;
            // reset date
            memoryCacheDefaultInstance.Set( cacheKey, ci, new DateTimeOffset( DateTime.Now.AddMilliseconds( TIMERINTERVALL ) ) );
            // Only a real contact is logged. A placeholder hit still had its expiry extended
            // above.
            if( retVal != null )
            {
              CLogger.Info( "TWS_EventServer:CallSupervisionResolver:checkForContactInCache : UniqueID:" + cacheKey + ":" + memberAccess( userGuid, publicUserNumber, ev) + ".CacheCount:" + memoryCacheDefaultInstance.GetCount() );
            }
          }
        }
        return retVal;
      }
      /// <summary>
      /// Stores the resolved contact under the CONTACT_ key for TIMERINTERVALL milliseconds,
      /// overwriting any placeholder that getLockObj put there.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      private void addContactToCache( string userGuid, CGenericConnectionSupervision ev, CContact contact )
      {
        if( !string.IsNullOrEmpty( userGuid ) )
        {  
          string cacheKey = getUniqueKeyForContactCache( userGuid, ev );
          TItem<CContact, System.Threading.Timer, object> ci = new TItem<CContact, System.Threading.Timer, object>( contact, null, new object() );
          memoryCacheDefaultInstance.Set( cacheKey, ci, new DateTimeOffset( DateTime.Now.AddMilliseconds( TIMERINTERVALL ) ) );
          CLogger.Info( "TWS_EventServer:CallSupervisionResolver:AddCSResolveID : UniqueID:" + cacheKey + ".CacheCount:" + memoryCacheDefaultInstance.GetCount() );
        }
      }

      /// <summary>
      /// Builds the CONTACT_ key from user guid, device number and the first user's public number.
      /// Example: "u1", "200", "0301234" give "CONTACT_u1,200,0301234", and a missing first number
      /// leaves the last part empty.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      private string getUniqueKeyForContactCache( string userGuid, CGenericConnectionSupervision ev)
      {
        string retVal = "";
        if( ev != null )
        {
          string firstUserNumber = ( ev.m_Users != null && ev.m_Users.Length > 0 && ev.m_Users[0] != null && !string.IsNullOrEmpty( ev.m_Users[0].m_publicUserNumber ) ? ev.m_Users[0].m_publicUserNumber : "" );
          retVal = "CONTACT_" + userGuid + "," + ev.m_deviceNumber + "," + firstUserNumber;
        }
        return retVal;
      }

      /// <summary>
      /// Returns the object stored in the third slot of the CONTACT_ entry, creating a placeholder
      /// entry for two minutes if none exists. Callers that arrive while that entry lives receive
      /// the same object and so serialize on it. An empty userGuid yields a fresh object that
      /// nothing else shares.
      /// </summary>
      [MethodImpl( MethodImplOptions.NoInlining )]
      private object getLockObj( string userGuid, CGenericConnectionSupervision ev )
      {
        object toReturn = new object();
        if( !string.IsNullOrEmpty( userGuid ) )
        {  
          string cacheKey = getUniqueKeyForContactCache( userGuid, ev );
          if( !memoryCacheDefaultInstance.Contains( cacheKey ) )
          {
            TItem<CContact, System.Threading.Timer, object> ci = new TItem<CContact, System.Threading.Timer, object>( null, null, new object() );
            memoryCacheDefaultInstance.Set( cacheKey, ci, new DateTimeOffset( DateTime.Now.AddMinutes(2) ) );
          }
          toReturn = ( (TItem<CContact, System.Threading.Timer, object>)memoryCacheDefaultInstance.Get( cacheKey ) ).Date;            
        }
        return toReturn;
      }
      /// <summary>
      /// Takes a single object so it can be passed where a one-argument callback is expected. It
      /// unpacks user guid, public number, recipients, event message, isPO flag, forwarding
      /// delegate and creation time from a 7-tuple. Any other argument leaves everything at its
      /// default, so nothing is resolved and only the EventItemIsNull line is logged.
      /// </summary>
      [MethodImpl( MethodImplOptions.NoInlining )]
      public void ResolveCallSupervision2( object parameters )
      {
        CContact item = null;
        CGenericConnectionSupervision csEvent = null;
        DateTime creationdateEventServerTime = DateTime.MinValue;
        string userGuid = "";
        string publicUserNumber = "";
        string[] recipients = null;
        CEventMessage ev = null;
        bool isPO = false;
        CallMethodDelegate2 cd = null;
        ISocketConnection sender = null;
        // The tuple types must match exactly, including the delegate type and DateTime as the
        // seventh item.
        if( parameters != null && parameters is Tuple<string, string, string[], CEventMessage, bool, CallMethodDelegate2,DateTime> )
        {
          var param = (Tuple<string, string, string[], CEventMessage, bool, CallMethodDelegate2,DateTime>)parameters;
          userGuid = param.Item1;
          publicUserNumber = param.Item2;
          recipients = param.Item3;
          ev = param.Item4;
          isPO = param.Item5;
          cd = param.Item6;
          creationdateEventServerTime = param.Item7;
        }

        try
        {
          string fromPO = ( sender != null ? ", [Message from PO]" : "" );

          if( ev != null && ev.EventMessageGeneric != null && ev.EventMessageGeneric.genericCallSupervisionEvent != null )
          {
            csEvent = ev.EventMessageGeneric.genericCallSupervisionEvent;
          }

          CLogger.Info( "Calling user guid finding normally by TWS parameters : Info:" + memberAccess( userGuid, publicUserNumber, csEvent ) + fromPO );

            if( !string.IsNullOrEmpty( userGuid )
                && csEvent != null )
            {
              CLogger.Info( (sender != null ? "CSRESOLVE:" : "") + "CallSupervisionResolver:Start:creationdateEventServerTime:" + creationdateEventServerTime.TimeOfDay.Hours.ToString() + ":" + creationdateEventServerTime.TimeOfDay.Minutes.ToString() + ":" + creationdateEventServerTime.TimeOfDay.Seconds.ToString() + ":" + creationdateEventServerTime.TimeOfDay.Milliseconds.ToString() + ":" );

              // Contacts are resolved only for ringing or connected calls. In other states item
              // stays null and the event is logged as EventItemIsNull without being forwarded.
              if( csEvent.m_currentState == EConnectionState.Alerting
                  || csEvent.m_currentState == EConnectionState.Connected )
              {
                // The device number and the first user's public number are both parts of the cache
                // key and the input to Contacts.Resolve, so an event lacking either is not
                // resolved.
                if( !string.IsNullOrEmpty( csEvent.m_deviceNumber )
                      && csEvent.m_Users != null && csEvent.m_Users.Length > 0 && csEvent.m_Users[0] != null
                      && !string.IsNullOrEmpty( csEvent.m_Users[0].m_publicUserNumber ) )
                {
                  // firstly resolve from cache
                  item = checkForContactInCache( userGuid, publicUserNumber, csEvent);

                  if( item == null )
                  {
                    // Serializes concurrent resolutions for the same CONTACT_ key, so that only
                    // the first thread queries the database and the rest find its result in the
                    // cache on the second check.
                    lock( getLockObj(userGuid, csEvent) )
                    { 
                      // in case it was still not in cache after releasing the lockObj do an additional request on cache
                      item = checkForContactInCache( userGuid, publicUserNumber, csEvent);
                      if( item == null )
                      {
                        // The domain comes from the contact row when userGuid is the event's own
                        // user, and otherwise from the intercom group with that guid. A missing
                        // row throws inside the try block and ends here with an error log.
                        var startFind = DateTime.Now;
                        // get domain guid to resolve the contact
                        var domainGuid = ( userGuid == ev.UserGuid ? SelleNia.CContext.Database.Queryable<CContact>().FirstOrDefault( t => t.Guid == userGuid ).DomainGuid : SelleNia.CContext.Database.Queryable<CIntercomGroup>().FirstOrDefault( t => t.Guid == userGuid ).DomainGuid );
                        if( !string.IsNullOrEmpty( domainGuid ) )
                        {
                          item = new CContact();
                          // Fills item from the first user's public number within that domain.
                          CContext.Controllers.Contacts.Resolve( ref item, csEvent.m_Users[0].m_publicUserNumber, userGuid, domainGuid );
                          // When no person was matched, the last name is set to the caller's
                          // number normalized by the domain's dialing plan, so the supervisor
                          // still sees a readable number.
                          if( string.IsNullOrEmpty( item.PersonGuid ) )
                          {                            
                            item.Lastname = SelleNia.CContext.Controllers.DialingPlan.NormalizeNumberFromPbxToCaller(domainGuid, csEvent.m_Users[0].m_publicUserNumber);
                          }
                          if( item != null )
                          {
                            var fullTaken = (DateTime.Now - startFind).TotalMilliseconds;
                            CLogger.Info( memberAccess(userGuid, publicUserNumber, csEvent) + fromPO + ",TimeTakenToFind:{0}ms", fullTaken );
                            // Caching happens inside the lock, so threads waiting on the same key
                            // hit the cache on their second check.
                            addContactToCache(userGuid, csEvent, item );
                          }
                        }
                      }
                    }
                  }
                }
              }
            }

              // Copies only first name, last name, company and person guid into the event's first
              // user, which requires that element to be a CContact at runtime.
              if( item != null )
              {
                ( (CContact)csEvent.m_Users[0] ).Firstname = item.Firstname;
                ( (CContact)csEvent.m_Users[0] ).Lastname = item.Lastname;
                ( (CContact)csEvent.m_Users[0] ).Company = item.Company;
                ( (CContact)csEvent.m_Users[0] ).PersonGuid = item.PersonGuid;
                // First duplicate check against the REC_ registration. The event continues only if
                // it was created no earlier than the latest AddCSResolveID for this user and
                // device.
                item = CheckFordoubleUniqueRecognitionLogDate( userGuid, publicUserNumber, csEvent, creationdateEventServerTime, (sender != null ? true : false) ) ? item : null;
                if( item != null ) 
                {
                  // resetting the eventmessage innertext to the newEventObjectCreationLogDate to exactly determine csresolving in eventserver.log
                  ev.EventMessageGeneric.creationDate = DateTime.Now;
                  // Rewrites the serialized event so that it carries the new creation date set
                  // just above.
                  ev.SerializeGenericEventToEventObject();
               // resettting the newEventObjectCreationLogDate to the log date after reserializing the event.innerxml to be sure that the date which
               // is compared is like the original one
                  item = CheckFordoubleUniqueRecognitionLogDate( userGuid, publicUserNumber, csEvent, creationdateEventServerTime, (sender != null ? true : false) ) ? item : null;
                  if( item != null )
                  {
                    // Everything is ok only resolve if current Event has still not been resolved
                    if( cd != null )
                    {
                      // Forwards the enriched event through the caller-supplied delegate. A null
                      // delegate means the event passes every check but is not sent.
                      cd( publicUserNumber, recipients, ev, isPO, sender );

                      CLogger.Info( "TWS_EventServer:CallSupervisionResolver:CSRESOLVE:Callstack:completeEventReturnsSuccessfully:" + memberAccess( userGuid, publicUserNumber, csEvent ) + fromPO );
                    }
                  }
                  else
                  {
                    CLogger.Info( "CSRESOLVE:DUPLICATE:EventServerDateTime:" + memberAccess(userGuid, publicUserNumber, csEvent ) + fromPO +
                      ",creationdateEventServerTime:" + creationdateEventServerTime.TimeOfDay.Hours + ":" + creationdateEventServerTime.TimeOfDay.Minutes + ":" + creationdateEventServerTime.TimeOfDay.Seconds + ":" + creationdateEventServerTime.TimeOfDay.Milliseconds + ":" );
                  }
                }
                else
                {
                  CLogger.Info( "CSRESOLVE:DUPLICATE:ResettedItem." + memberAccess( userGuid, publicUserNumber, csEvent ) + fromPO + 
                    ",creationdateEventServerTime:" + creationdateEventServerTime.TimeOfDay.Hours + ":" + creationdateEventServerTime.TimeOfDay.Minutes + ":" + creationdateEventServerTime.TimeOfDay.Seconds + ":" + creationdateEventServerTime.TimeOfDay.Milliseconds + "");
                }
              }
              else
              {
                CLogger.Info( "CSRESOLVE:DUPLICATE:EventItemIsNull." + memberAccess( userGuid, publicUserNumber, csEvent ) + "" + fromPO );
              }
        }
        catch( Exception x )
        {
          // Any exception, including a failed domain or contact lookup, is only logged, and the
          // event is dropped without being forwarded.
          CLogger.Error( x, x.StackTrace );
          CLogger.Error( x.InnerException );
        }
      }
      #endregion
    }
}
