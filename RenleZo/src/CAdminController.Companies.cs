/*
 * Company and domain administration for the admin controller, reading and writing through the
 * shared CContext.Database and announcing changes through
 * CContext.Controllers.Update.SignalUpdate. Public methods catch every exception and log it; those
 * returning a CResult also copy the message into ErrorMessage, while the array-returning ones
 * return null instead. Deleting companies removes their domains first, and a newly created domain
 * is handed to SystemInstaller for setup with either a default or a caller-supplied dialing plan.
 */
using System;
using System.Linq.Expressions;
using TWS_Constants;
using System.Linq;
using SelleNia;
using TWS_Database;
using TWS_Logger;
using TWS_Interfaces;
using TwsInstaller;
using System.Runtime.CompilerServices;

namespace RenleZo
{
    public partial class CAdminController : IAdminController
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        private CDomain[] GetSiblingDomains(string guidDomain)
        {
            // Two queries: look up the company of the given domain, then return every domain of
            // that company, the given domain included.
            var companyGuid = CContext.Database.Queryable<CDomain>()
                .Where(d => d.Guid == guidDomain)
                .Select(d => d.CompanyGuid)
                .FirstOrDefault();

            return CContext.Database.Queryable<CDomain>().Where(d => d.CompanyGuid == companyGuid).ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CCompany[] GetCompanies()
        {
            CCompany[] result = null;
            try
            {
                // Rows are materialized first and then sorted by Name in memory.
                result = CContext.Database.Queryable<CCompany>().ToArray().OrderBy(d => d.Name).ToArray();
            }
            catch(Exception ex)
            {
                CLogger.Error(ex);
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult<CCompany> SaveCompany( CCompany company)
        {
            var result = new CResult<CCompany>();

            try
            {
                // Thrown inside the try, so validation failures come back as ErrorMessage on the
                // freshly created result rather than escaping.
                if (string.IsNullOrEmpty(company.Name))
                {
                    throw new CTwsException("Company Name cannot be empty");
                }

                result = CContext.Database.Save<CCompany>(company);
                // A change is signalled only when the save returned an entity.
                if (result.Result != null)
                {
                    CContext.Controllers.Update.SignalUpdate(EUpdateWhat.CompanySingle, result.Result.Guid);
                }
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult<CCompany> GetCompanyByGuid(string guidCompany)
        {
            var result = new CResult<CCompany>();

            try
            {
                // No match leaves Result null with no error message; a query exception is only
                // logged, so the caller sees the same empty result.
                result.Result = CContext.Database.Queryable<CCompany>().Where(c => c.Guid == guidCompany).FirstOrDefault();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult DeleteCompanies(string[] guidsCompanies)
        {
            CResult result = new CResult();
            try
            {
                //Get domains to be deleted
                var guidsDomains = CContext.Database.Queryable<CDomain>()
                    .Where(d => guidsCompanies.Contains(d.CompanyGuid))
                    .Select(d => d.Guid)
                    .ToArray();

                //Delete domains
                DeleteDomains(guidsDomains).ThrowIfError();

                //Delete companies
                result = CContext.Database.Delete<CCompany>(guidsCompanies, 10000);
                result.ThrowIfError();

                // The signal fires only after both deletions succeed, since ThrowIfError skips it
                // on failure.
                CContext.Controllers.Update.SignalUpdate(EUpdateWhat.CompanyMulti, guidsCompanies);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CDomain[] GetDomainsByCompany(string guidCompany)
        {
            CDomain[] result = null;
            try
            {
                // Filtered in the query but sorted by Name in memory after materializing.
                result = CContext.Database.Queryable<CDomain>().Where(r => r.CompanyGuid == guidCompany).ToArray().OrderBy(d => d.Name).ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult<CDomain> SaveDomain( CDomain domain)
        {
            // Passing false means a new domain is installed immediately with the default dialing
            // plan.
            return SaveDomain(domain, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult<CDomain> SaveDomain( CDomain domain, bool willBeInitLater)
        {
            var result = new CResult<CDomain>();

            try
            {
                CLogger.Info("SaveDomain : " + domain + ", willBeInitLater=");
                if (string.IsNullOrEmpty(domain.CompanyGuid))
                {
                    throw new CTwsException("Domain CompanyGuid cannot be empty");
                }
                if (string.IsNullOrEmpty(domain.Name))
                {
                    throw new CTwsException("Domain Name cannot be empty");
                }

                result = CContext.Database.Save<CDomain>(domain);

                CLogger.Info("SaveDomain : " + domain + " SAVED: " + result.Ok);

                if (result.Result != null)
                {
                    // A new domain is installed here only when the caller does not install it
                    // afterwards; an update of an existing domain never reinstalls.
                    if (result.WasNew && !willBeInitLater)
                    {
                        var installer = new SystemInstaller();
                        // Default setup: internal number length 4 and three entries taken from
                        // StringTable.StringLookup.CgAyK2YAwF.
                        installer.InstallDomain(result.Result.Guid, 4, StringTable.StringLookup.CgAyK2YAwF(1508), StringTable.StringLookup.CgAyK2YAwF(1516), StringTable.StringLookup.CgAyK2YAwF(1522));
                    }
                    // On this path a new domain is installed before the change is signalled.
                    CContext.Controllers.Update.SignalUpdate(EUpdateWhat.DomainSingle, result.Result.Guid);
                }
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult<CDomain> SaveDomain( CDomain domain, int dialingPlanInternalLength, string dialingPlanLocalCountryPrefix, string dialingPlanExternalPrefix, string dialingPlanInternationalPrefix)
        {
            var result = new CResult<CDomain>();

            try
            {
                // Passing true suppresses the default install so the caller's dialing plan is used
                // instead; errors inside that call are already caught there and come back in the
                // result, leaving Result null so no install happens.
                result = SaveDomain(domain, true);

                if (result.Result != null)
                {
                    // The inner call has already signalled the update, so here the install runs
                    // after the signal, and an install failure is caught below and reported on the
                    // same result.
                    if (result.WasNew)
                    {
                        var installer = new SystemInstaller();
                        installer.InstallDomain(result.Result.Guid, dialingPlanInternalLength, dialingPlanLocalCountryPrefix, dialingPlanExternalPrefix, dialingPlanInternationalPrefix);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }

            return result;
        }
    }
}
