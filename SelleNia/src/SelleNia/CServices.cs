/*
 * Builds WCF service clients, one for each client type and domain key, and keeps them for the life
 * of the CServices instance. Each public accessor passes a configuration endpoint name to
 * GetClient. GetClient resolves the key through the cloud domain, company and container tables to
 * a server name, makes a large-quota BasicHttpBinding and takes the endpoint address from
 * configuration, with "LocalServer" replaced by that server. A client is replaced when it has
 * faulted, and the cache and its updates are serialized under one lock.
 */
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Configuration;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.Xml;
using TWS_AdminService;
using TaldeVan;
using TWS_MediaService;
using TWS_MonitoringService;
using TWS_RulesService;
using TWS_ToolkitService;
using BeldaNia;
using TWS_Database;
using TWS_Logger;
using System;

namespace SelleNia
{
    // ------------------------------------------------------------------
    // Centralized Services for the Context
    // ------------------------------------------------------------------
    public class CServices
    {
        #region Attributes

        // ------------------------------------------------------------------
        // Cache of services
        // ------------------------------------------------------------------
        // Type, GlobalId, Service
        Dictionary<Type, Dictionary<string, object>> m_cache;

        #endregion

        #region Constructors

        // ------------------------------------------------------------------
        // Constructor
        // ------------------------------------------------------------------
        public CServices()
        {
            // Outer key is the client type, inner key the domain or company key; entries are added
            // lazily by GetClient.
            m_cache = new Dictionary<Type, Dictionary<string, object>>();
        }

        #endregion

        #region Public methods

        // ------------------------------------------------------------------
        // Returns service for admin.aspx
        // ------------------------------------------------------------------
        public IAdminService Admin(string guidDomain)
        {
            // The string names a client endpoint in configuration whose address is the template
            // GetEndPoint uses; the accessors below follow the same pattern.
            return GetClient<AdminServiceClient, IAdminService>("CCALL_AdminService", guidDomain);
        }

        // ------------------------------------------------------------------
        // Returns media service for player
        // ------------------------------------------------------------------
        public IMediaService Media(string guidDomain)
        {
            return GetClient<MediaServiceClient, IMediaService>("CCALL_MediaService", guidDomain);
        }

        // ------------------------------------------------------------------
        // Returns rules service
        // ------------------------------------------------------------------
        public IRulesService Rules(string guidDomain)
        {
            return GetClient<RulesServiceClient, IRulesService>("CCALL_RulesService", guidDomain);
        }

        // ------------------------------------------------------------------
        // Returns toolkit service
        // ------------------------------------------------------------------
        public IToolkitWebSvc Toolkit(string guidDomain)
        {
            return GetClient<ToolkitWebSvcClient, IToolkitWebSvc>("CCALL_ToolkitService", guidDomain);
        }

        // ------------------------------------------------------------------
        // Returns user service
        // ------------------------------------------------------------------
        public IUserService User(string guidDomain)
        {
            return GetClient<UserServiceClient, IUserService>("CCALL_UserService", guidDomain);
        }

        // ------------------------------------------------------------------
        // Returns monitoring service
        // ------------------------------------------------------------------
        public IMonitoringService Monitoring(string guidDomain)
        {
            return GetClient<MonitoringServiceClient, IMonitoringService>("CCALL_MonitoringService", guidDomain);
        }

        // ------------------------------------------------------------------
        // Returns directory service
        // ------------------------------------------------------------------
        public IDirectoryService Directory(string guidDomain)
        {
            return GetClient<DirectoryServiceClient, IDirectoryService>("CCALL_DirectoryService", guidDomain);
        }

        #endregion

        #region Private methods

        // ------------------------------------------------------------------
        // Returns service client
        // ------------------------------------------------------------------
        private T GetClient<T, U>(string siteName, string guidDomainOrCompany)
            where T : class
        {
            // The lock is on the type object, so it serializes GetClient across every CServices
            // instance, including the database lookups done when a client is created.
            lock (typeof(CServices))
            {
                try
                {
                    if (string.IsNullOrWhiteSpace(guidDomainOrCompany))
                    {
                        // Null, empty and whitespace keys all share the same cache entry under the
                        // empty string.
                        guidDomainOrCompany = string.Empty;
                    }

                    // U is used only to name the binding, for example
                    // "BasicHttpBinding_IAdminService".
                    Type type = typeof(T), iface = typeof(U);

                    if (!m_cache.ContainsKey(type))
                    {
                        m_cache.Add(type, new Dictionary<string, object>());

                    }

                    object cached;
                    // A faulted client can no longer be used, so it is aborted and dropped here,
                    // which sends control to the create branch below.
                    if (m_cache[type].TryGetValue(guidDomainOrCompany, out cached) && cached is ICommunicationObject && ((ICommunicationObject)cached).State == CommunicationState.Faulted)
                    {
                        ((ICommunicationObject)cached).Abort();
                        m_cache[type].Remove(guidDomainOrCompany);
                    }

                    if (m_cache[type].ContainsKey(guidDomainOrCompany))
                    {
                        // Clients are created once per key and kept for the life of this object,
                        // unless a client has faulted, in which case it is replaced.
                        return (T)m_cache[type][guidDomainOrCompany];
                    }
                    else
                    {
                        // Load Binding & EndPoint
                        Binding binding = BasicHttpBinding();

                        binding.Name = "BasicHttpBinding_" + iface.Name;
                        string server = guidDomainOrCompany;

                        // A key that does not match IsGuid is used directly as the server name
                        // without any database lookup.
                        if (CHelps.IsGuid(server))
                        {
                            var query = from cloud in CContext.Database.Queryable<CCloudDomain>()
                                            where cloud.Guid == guidDomainOrCompany
                                            select cloud.CompanyGuid;
                            // The key is first treated as a domain guid, and its company's
                            // TwsServer is used.
                            string guidCompany = query.FirstOrDefault();

                            if (guidCompany != null)
                            {
                                server = (from cloud in CContext.Database.Queryable<CCloudCompany>()
                                          where cloud.Guid == guidCompany
                                          select cloud.TwsServer).FirstOrDefault();
                            }
                            else
                            {
                                // When no domain matches, the key is tried as a company guid and
                                // then as a container guid.
                                server = (from cloud in CContext.Database.Queryable<CCloudCompany>()
                                          where cloud.Guid == guidDomainOrCompany
                                          select cloud.TwsServer).FirstOrDefault();

                                if (server == null)
                                {
                                    server = (from container in CContext.Database.Queryable<CCloudContainer>()
                                              where container.Guid == guidDomainOrCompany
                                              select container.TwsServer).FirstOrDefault();

                                }

                            }
                        }
                        // A domain whose company has no server also ends up here.
                        if (string.IsNullOrWhiteSpace(server))
                        {
                            CLogger.Info("Server for host '" + guidDomainOrCompany + "' not found. Local server is used.");
                            // "LocalServer" is the placeholder in the address template, so
                            // replacing it with itself keeps the configured address unchanged.
                            server = "LocalServer";
                        }

                        // With server "tws01", the placeholder "LocalServer" in the configured
                        // address becomes "tws01".
                        EndpointAddress endpoint = GetEndPoint(siteName, server);

                        // Create service
                        object service = Activator.CreateInstance(type, new object[] { binding, endpoint });

                        // The new client is cached only after it has been built, so a failed build
                        // leaves no entry and the next call tries again.
                        m_cache[type].Add(guidDomainOrCompany, service);

                        return (T)service;
                    }

                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                    // Callers get null on any failure and must check for it.
                    return default(T);
                }


            }
        }

        // ------------------------------------------------------------------
        // Return binding
        // ------------------------------------------------------------------
        private Binding BasicHttpBinding()
        {
            // Raising every size limit and reader quota to int.MaxValue keeps large messages from
            // being rejected by the small WCF defaults.
            BasicHttpBinding binding = new BasicHttpBinding();
            binding.MaxBufferSize = int.MaxValue;
            binding.MaxReceivedMessageSize = Int32.MaxValue;
            binding.MaxBufferPoolSize = Int32.MaxValue;
            binding.ReaderQuotas = new XmlDictionaryReaderQuotas();
            binding.ReaderQuotas.MaxArrayLength = Int32.MaxValue;
            binding.ReaderQuotas.MaxBytesPerRead = Int32.MaxValue;
            binding.ReaderQuotas.MaxDepth = Int32.MaxValue;
            binding.ReaderQuotas.MaxNameTableCharCount = Int32.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;

            return binding;
        }

        // ------------------------------------------------------------------
        // Returns endpoint
        // ------------------------------------------------------------------
        private EndpointAddress GetEndPoint(string siteName, string serverName)
        {
            // The site name is the name of a client endpoint of the configuration
            // (system.serviceModel/client), whose address is the template.
            ClientSection clients = ConfigurationManager.GetSection("system.serviceModel/client") as ClientSection;
            // If several endpoints share the name, the last one wins; if none matches, the site
            // name itself is used as the address.
            if (clients != null)
                foreach (ChannelEndpointElement client in clients.Endpoints)
                    if (client.Name == siteName)
                        siteName = client.Address.OriginalString;

            // Replace is ordinal and case-sensitive, so only the exact text "LocalServer" is
            // swapped for the server name.
            return new EndpointAddress(siteName.Replace("LocalServer", serverName));
        }


        #endregion
    }
}
