using System;
using System.Linq;
using TWS_Constants;
using SelleNia;
using TWS_Database;

namespace RenleZo
{
    /// <summary>
    /// Quick configuration of an installation in one call: a company, one of its domains with its
    /// dialing plan, and the domain's link to its PBX. Records that already exist under the given
    /// names are reused. A failing step throws; the steps saved before it stay saved.
    /// </summary>
    internal class CQuickConfigManager
    {
        public CQuickConfigResult RunQuickConfig(string companyName, string domainName,
                                                 string pbxType, string pbxIpAddress,
                                                 int dialingPlanInternalLength,
                                                 string dialingPlanLocalCountryPrefix,
                                                 string dialingPlanExternalPrefix,
                                                 string dialingPlanInternationalPrefix,
                                                 string username, string encryptedPassword)
        {
            var admin = CContext.Controllers.Admin;

            if (string.IsNullOrWhiteSpace(companyName))
                throw new CTwsException("Company name cannot be empty");
            if (string.IsNullOrWhiteSpace(domainName))
                throw new CTwsException("Domain name cannot be empty");
            EPbxType type;
            if (!Enum.TryParse(pbxType, true, out type))
                throw new CTwsException("Unknown PBX type: " + pbxType);

            // Company
            CCompany[] companies = admin.GetCompanies();
            if (companies == null)
                throw new CTwsException("The companies could not be read.");
            CCompany company = companies.FirstOrDefault(c => string.Equals(c.Name, companyName, StringComparison.OrdinalIgnoreCase));
            if (company == null)
            {
                var resultCompany = admin.SaveCompany(new CCompany() { Name = companyName });
                resultCompany.ThrowIfError();
                company = resultCompany.Result;
            }

            // Domain, with its dialing plan when it is new
            CDomain[] domains = admin.GetDomainsByCompany(company.Guid);
            if (domains == null)
                throw new CTwsException("The domains of company '" + company.Name + "' could not be read.");
            CDomain domain = domains.FirstOrDefault(d => string.Equals(d.Name, domainName, StringComparison.OrdinalIgnoreCase));
            if (domain == null)
            {
                var resultDomain = admin.SaveDomain(new CDomain() { Name = domainName, CompanyGuid = company.Guid },
                                                    dialingPlanInternalLength, dialingPlanLocalCountryPrefix,
                                                    dialingPlanExternalPrefix, dialingPlanInternationalPrefix);
                resultDomain.ThrowIfError();
                domain = resultDomain.Result;
            }

            // PBX link of the domain
            CPbxLink[] pbxLinks = admin.GetPbxLinksByDomain(domain.Guid);
            if (pbxLinks == null)
                throw new CTwsException("The PBX links of domain '" + domain.Name + "' could not be read.");
            CPbxLink pbxLink = pbxLinks.FirstOrDefault(l => l.PbxType == type) ?? new CPbxLink();
            pbxLink.DomainGuid = domain.Guid;
            pbxLink.PbxType = type;
            pbxLink.Ip = pbxIpAddress;
            pbxLink.Protocol = EProtocol.UIP;
            pbxLink.Username = username;
            pbxLink.Password = encryptedPassword;
            pbxLink.Capacity = 250;
            pbxLink.Audit = 5000;
            var resultLink = admin.SavePbxLink(pbxLink);
            resultLink.ThrowIfError();

            return new CQuickConfigResult();
        }
    }
}
