/*
 * Holds one instance of each of the six cache types, creating each on first property access. A
 * cache's constructor registers it for update notifications, so a cache is subscribed only once
 * something first reads it. Later reads return the same instance, so all callers share its stored
 * entries.
 */
using TWS_Database;
using TWS_Constants;
using System.Runtime.CompilerServices;

namespace SelleNia
{
    public class CCaches
    {
        private CDirectoryCache _directory = null;
        private CDomainCache _domains = null;
        private CCompanyCache _companies = null;
        private CCompanyDomainCache _companyDomains = null;
        private CCloudCompanyCache _cloudCompany = null;
        private CDomainsByCompanyCache _domainsByCompanies = null;

        public CDirectoryCache Directory
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Building the cache here also runs its subscribeToUpdate calls against
                // CContext.Controllers.Update.
                if (_directory == null) _directory = new CDirectoryCache();
                return _directory;
            }
        }
        public CDomainCache Domain
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_domains == null) _domains = new CDomainCache();
                return _domains;
            }
        }
        public CCompanyCache Company
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_companies == null) _companies = new CCompanyCache();
                return _companies;
            }
        }
        public CCompanyDomainCache CompanyDomain
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // This cache is keyed by domain guid and yields the owning company, unlike
                // Company, which is keyed by company guid.
                if (_companyDomains == null) _companyDomains = new CCompanyDomainCache();
                return _companyDomains;
            }
        }
        public CCloudCompanyCache CloudCompany
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_cloudCompany == null) _cloudCompany = new CCloudCompanyCache();
                return _cloudCompany;
            }
        }
        public CDomainsByCompanyCache DomainsByCompany
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Values here are arrays of cloud domain guids, keyed by company guid.
                if (_domainsByCompanies == null) _domainsByCompanies = new CDomainsByCompanyCache();
                return _domainsByCompanies;
            }
        }
    }
}
