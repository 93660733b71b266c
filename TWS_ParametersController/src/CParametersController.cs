/*
 * Resolves and stores configuration parameters for users, domains and groups on top of two tables:
 * parameter definitions (CParameter, each carrying a default value) and targeted values
 * (CTargetedParameter, one value per parameter and per user, domain, group or parameters group).
 * Reads go through GetValue, which finds or creates the definition with GetParameterDef and then
 * picks the targeted value with the lowest GuidWhoType among the caller's own guid, its contact's
 * domain and its groups, else the definition's default. Writes go through the SetValueFor*
 * methods, which also find or create the definition, then update or insert one targeted row and
 * save it through SaveTargetedParameter. Both save paths signal an update for the parameter's
 * name. Most public methods catch and log every exception and return a default, null or an error
 * code instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Linq;
using Cryptography;
using TWS_Constants;
using SelleNia;
using TWS_Database;
using TWS_Interfaces;
using TWS_Logger;

namespace TWS_ParametersController
{
    /// <summary>
    /// Controler for TwsAdmin Parameters
    /// </summary>
    public class CParametersController : IParametersController
    {
        /// <summary>
        /// For : SetupPack.exe (use .GetValue)
        /// Return parameter'value, 
        /// </summary>
        /// <typeparam name="T">type of value</typeparam>
        /// <param name="category">Categorie du parametres</param>
        /// <param name="name">Nom du parametre</param>
        /// <param name="defaultValue">Si le parametre n'existe pas, retourner la valeur par defaut</param>
        /// <returns>la valeur trouvé ou la valeur par defaut</returns>
        [Obsolete("Use : .GetValue<T>( category + \" - \" + name , defaultValue )")]
        public T GetSettingValue<T>(string category, string name, T defaultValue)
        {
            // Builds a single parameter name by joining category and name around an embedded text
            // from CipherUtilities, then runs the normal lookup with no user and no application,
            // so only the definition's default value can come back.
            return GetValue(category + CipherUtilities.ReadEmbeddedText(0) + name, defaultValue);
        }

        /// <summary>
        /// Legacy : For : SetupPack.exe (use .GetValue)
        /// Return parameter'value
        /// </summary>
        /// <param name="category">Categorie du parametres</param>
        /// <param name="name">Nom du parametre</param>
        /// <param name="defaultValue">Si le parametre n'existe pas, retourner la valeur par defaut</param>
        /// <returns>la valeur trouvé ou la valeur par defaut</returns>
        [Obsolete("Use : .GetValue( category + \" - \" + name , defaultValue )")]
        public string GetSettingValue(string category, string name, string defaultValue)
        {
            // Routes through the generic overload with T = string, so the value passes through
            // Convert.ChangeType to string and any failure returns defaultValue.
            return GetSettingValue<string>(category, name, defaultValue);
        }

        /// <summary>
        /// [Legacy] For : Plugins.dll , CentraleFlux.exe  (use .GetValue)
        /// Get the value for the setting
        /// Cas je veux obtenir le DateFin d un parametre le call serait
        /// GetParameterValueByDomain(vide, ApplicationShortName(CentraleFlux), "DateFin", "01/01/2017") => 01/01/2017
        /// </summary>
        /// <param name="guidDomain">Si null ou empty prendre le domaine de l'utilisateur du token</param>
        /// <param name="guidApplication">Soit le ShortName de l'application ou le Guid de l'application </param>
        /// <param name="name">Nom du parametre</param>
        /// <param name="defaultValue">Si le parametre n'existe pas, retourner la valeur par defaut </param>
        /// <returns>la valeur trouve ou la valeur par defaut</returns>
        [Obsolete("Use : .GetValue( name , defaultValue , guidDomain , applicationShortName )")]
        public string GetParameterValueByDomain(string guidDomain, string guidApplication, string name, string defaultValue)
        {
            try
            {
                // Turns the application guid (or short name) into a short name first; if Parse
                // throws, the catch below logs it and returns defaultValue without touching the
                // database.
                var applicationShortName = CTwsApplicationsGuids.Parse(guidApplication);
                // guidDomain is passed on as the user-or-domain guid, so a null value skips
                // targeted values and returns only the definition's default.
                return GetValue<string>(name, defaultValue, guidDomain, applicationShortName);
            }
            catch (Exception ex)
            {
                // Any failure, whether from parsing or from the lookup, is logged and answered
                // with the caller's default.
                CLogger.Error(ex);
                return defaultValue;
            }
        }
        /// <summary>
        /// [Legacy] For Plugins.dll        (use .GetValue)
        /// </summary>
        /// <param name="parameterName"></param>
        /// <returns></returns>
        public string GetDefaultValue(string parameterName)
        {
            try
            {
                // Matches on name only, across all applications; if several applications share the
                // name, whichever row the query returns first wins.
                CParameter param = CContext.Database.Queryable<CParameter>().FirstOrDefault(p => p.Name == parameterName);
                if (param != null)
                {
                    // A blank or whitespace default comes back as an empty string, so callers can
                    // tell a found-but-empty parameter (empty string) from an unknown one or an
                    // error (null).
                    return String.IsNullOrWhiteSpace(param.DefaultValue) ? String.Empty : param.DefaultValue;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            // Reached when no parameter has that name or the query threw; unlike GetValue this
            // method never creates the definition.
            return null;
        }
        /// <summary>
        /// Get value for a parameter with the goodness algorithm
        /// </summary>
        /// <param name="parameterName">Name of Parameter</param>
        /// <param name="defaultValue">Value to return, if nothing was found (not exact behavior)</param>
        /// <param name="guidUserOrDomain">The guid of the user for which we want the parameter value</param>
        /// <param name="applicationShortName">if null our admin manage the request</param>
        /// <returns></returns>
        public string GetValue(
               string parameterName,
               string defaultValue,
               string guidUserOrDomain = null,
               string applicationShortName = null)
        {
            try
            {
                // Finds or creates the definition first, so asking for an unknown name stores it,
                // either from the exported XML file or with defaultValue as its default, before
                // any targeted value is read.
                CParameter parameter = GetParameterDef(applicationShortName, parameterName, defaultValue);
                // Stays null when no user or domain guid is given, which makes the method fall
                // back to the definition's default.
                CTargetedParameter targetedParameter = null;
                if (guidUserOrDomain != null)
                {
                    //get the user and his groups
                    string[] groupsGuids = CContext.Controllers.Admin.GetGroupsGuidsByUser(guidUserOrDomain);
                    // Looks up the contact's domain; when the guid is a domain or group rather
                    // than a contact, no contact matches and this stays null.
                    string domainGuidofUser = CContext.Database.Queryable<CContact>().Where
                        (cp => cp.Guid == guidUserOrDomain)
                        .Select(cp => cp.DomainGuid).FirstOrDefault();
                    // Collects every guid a targeted value may be attached to: the given guid, its
                    // contact's domain and its groups. The query below keeps rows for this
                    // parameter whose GuidWho is in the list and takes the one with the lowest
                    // GuidWhoType, so when a user, its domain and a group all carry a value, only
                    // the one whose type sorts first is returned.
                    List<string> lusergroupdomain = new List<string>();
                    if (guidUserOrDomain != null)
                    {
                        lusergroupdomain.Add(guidUserOrDomain);
                    }
                    // Skipped for a non-contact guid, so no domain-level value is considered
                    // beyond what the given guid and its groups match.
                    if (domainGuidofUser != null)
                    {
                        lusergroupdomain.Add(domainGuidofUser);
                    }
                    // GetGroupsGuidsByUser may return null; guarding here keeps AddRange from
                    // throwing and aborting the whole lookup.
                    if (groupsGuids != null)
                    {
                        lusergroupdomain.AddRange(groupsGuids);
                    }
                    //get the closers targetedParameter
                    targetedParameter = CContext.Database.Queryable<CTargetedParameter>().Where
                        (cp => cp.ParameterGuid == parameter.Guid && lusergroupdomain.Contains(cp.GuidWho))
                        .OrderBy(cp => cp.GuidWhoType).FirstOrDefault();
                }
                //if there is a value to return, return it or return the default value
                return targetedParameter == null ? parameter.DefaultValue : targetedParameter.Value;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                // Any failure in definition lookup or creation, group resolution or the query
                // yields the caller's default rather than the stored one.
                return defaultValue;
            }
        }

        /// <summary>
        /// Via GetValue(string parameterName, string defaultValue, string guidUserOrDomain, string applicationShortName) 
        /// Convert the sting value into enum or T
        /// </summary>
        /// <typeparam name="T">type of value</typeparam>
        /// <param name="parameterName">Name of Parameter</param>
        /// <param name="defaultValue">Value to return, if nothing was found (not exact behavior)</param>
        /// <param name="guidUserOrDomain">The guid of the user for which we want the parameter value</param>
        /// <param name="applicationShortName">if null our admin manage the request</param>
        /// <returns></returns>
        public T GetValue<T>(
            string parameterName,
            T defaultValue,
            string guidUserOrDomain = null,
            string applicationShortName = null
            )
        {
            try
            {
                //get the string value
                var value = GetValue(parameterName, defaultValue == null ? null : defaultValue.ToString(), guidUserOrDomain, applicationShortName);
                //convert to enumeration (or T)
                if (typeof(T).IsEnum)
                {
                    // Enum values are stored as their names; Enum.Parse is case-sensitive here, so
                    // a stored "green" does not parse as a member named Green and the catch
                    // returns defaultValue; a null value also throws and lands there.
                    return (T)Enum.Parse(typeof(T), value);
                }
                // Converts with the current culture, e.g. "42" becomes 42 for T = int; a null or
                // non-numeric text throws for value types and the catch returns defaultValue,
                // while T = string passes null through.
                return (T)Convert.ChangeType(value, typeof(T));
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                // Conversion and lookup errors both end here, so the typed default also hides a
                // stored value that cannot be converted.
                return defaultValue;
            }
        }

        /// <summary>
        /// Convenience overload that always searches without an application filter.
        /// </summary>
        private CParameter GetParameterDef(string parameterName, string defaultValue)
        {
            return GetParameterDef(null, parameterName, defaultValue);
        }

        /// <summary>
        /// Returns the definition for a name, creating and saving it when none exists. With an
        /// application short name that resolves to a guid, the search is limited to that
        /// application; otherwise it matches on name alone. A missing definition is filled from the
        /// matching element of CExportedParameters.xml in the config folder or, when the file has
        /// no such element, from the arguments. Errors are not caught here, so callers' try blocks
        /// handle them.
        /// </summary>
        private CParameter GetParameterDef(
           string applicationShortName,
           string parameterName,
           string defaultValue)
        {
            // The whole find-or-create runs under a lock on the class type, so two calls in this
            // process asking for the same missing name cannot both insert it; other processes are
            // not covered by this lock.
            CParameter parameter = null;
            //get the parameter in our admin
            lock (typeof(CParametersController))
            {
                //get the parameter
                var applicationGuid = String.IsNullOrWhiteSpace(applicationShortName) ? null : CTwsApplicationsGuids.Get(applicationShortName);
                // A blank short name, or one that CTwsApplicationsGuids.Get resolves to null,
                // falls into the name-only search.
                if (applicationGuid == null)
                {
                    // Without an application filter the first row with that name is used, whatever
                    // application it belongs to.
                    parameter = CContext.Database.Queryable<CParameter>().Where(cp => cp.Name == parameterName).FirstOrDefault();
                }
                else
                {
                    //get the parameter
                    parameter = CContext.Database.Queryable<CParameter>()
                        .Where
                        (cp => cp.ApplicationGuid == applicationGuid
                            && cp.Name == parameterName)
                        .FirstOrDefault();
                }
                //if there is no parameter in our admin, create it
                if (parameter == null)
                {
                    //create the parameter
                    //load the CExportedParameters.xml file
                    var configPath = CContext.ConfigPath;
                    // Reads the exported definitions on every miss; a missing or malformed file
                    // throws out of this method and the caller returns its default.
                    var exportedParameterFile = XDocument.Load(configPath + Path.DirectorySeparatorChar + "CExportedParameters.xml");
                    //get the parameter from the xml
                    var xElementParameter = exportedParameterFile.Root.Elements().Where(x => x.Elements().Any(e => e.Name.LocalName == "Name" && e.Value == parameterName)).FirstOrDefault();
                    //create the appli and the parameter to save it
                    parameter = new TWS_Database.CParameter();
                    // The XML element is matched by its Name child only, not by application; when
                    // none matches, the new definition gets the requested application (possibly
                    // null), name and default value.
                    if (xElementParameter == null)
                    {
                        parameter.ApplicationGuid = applicationGuid;
                        parameter.Name = parameterName;
                        parameter.DefaultValue = defaultValue;
                        parameter.InstallType = EInstallType.Nothing;
                    }
                    else
                    {
                        // Each field is read from the child with the same local name, so
                        // namespaces in the file are ignored; a missing child leaves null, except
                        // TypeName, which becomes an empty string.
                        parameter.ApplicationGuid = xElementParameter.Elements().Where(e => e.Name.LocalName == "ApplicationGuid").Select(e => CTwsApplicationsGuids.Get(e.Value)).FirstOrDefault();
                        parameter.Category = xElementParameter.Elements().Where(e => e.Name.LocalName == "Category").Select(e => e.Value).FirstOrDefault();
                        parameter.Name = xElementParameter.Elements().Where(e => e.Name.LocalName == "Name").Select(e => e.Value).FirstOrDefault();
                        parameter.Type = xElementParameter.Elements().Where(e => e.Name.LocalName == "TypeName").Select(e => e.Value).FirstOrDefault() ?? "";
                        // An empty Level text becomes 0 and "3" becomes 3; non-numeric text makes
                        // Int32.Parse throw and aborts the creation.
                        parameter.Level = xElementParameter.Elements().Where(e => e.Name.LocalName == "Level").Select(e => String.IsNullOrWhiteSpace(e.Value) ? 0 : Int32.Parse(e.Value)).FirstOrDefault();
                        parameter.DefaultValue = xElementParameter.Elements().Where(e => e.Name.LocalName == "DefaultValue").Select(e => e.Value).FirstOrDefault();
                        EInstallType installtype = EInstallType.Nothing;
                        // TryParse writes the enum's zero value when the text is missing or
                        // unparsable, replacing the initial assignment above.
                        Enum.TryParse(xElementParameter.Elements().Where(e => e.Name.LocalName == "InstallType").Select(e => e.Value).FirstOrDefault(), out installtype);
                        parameter.InstallType = installtype;
                    }
                    // ThrowIfError turns a failed save into an exception, and the saved Result is
                    // returned so the caller gets the definition with its stored Guid, which the
                    // targeted-value queries rely on.
                    var save = CContext.Database.Save<TWS_Database.CParameter>(parameter);
                    save.ThrowIfError();
                    parameter = save.Result;
                }
                else
                {
                    // Only the in-memory object is changed; it reaches the database only if the
                    // caller saves it, as SetValueForInstall does.
                    parameter.InstallType = EInstallType.Nothing;
                }
            }

            // Never null on return: either an existing row, a newly saved one or an exception.
            return parameter;
        }

        /// <summary>
        /// For Setupack.exe
        /// </summary>
        /// <param name="parameterName"></param>
        /// <param name="value"></param>
        /// <param name="applicationShortName"></param>
        public void SetValueForInstall(
            string parameterName,
            string value,
            string applicationShortName = null)
        {
            try
            {
                // Passing value as the default means a newly created definition already holds it.
                var parameter = GetParameterDef(applicationShortName, parameterName, value);
                // Overwrites the default even for an existing definition; targeted values for
                // users, domains or groups are not touched and still take precedence in GetValue.
                parameter.DefaultValue = value;
                // Save also signals an update for the parameter name; its CResult is ignored, so a
                // failed save is only logged inside Save.
                Save(parameter);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Will set the value for a domain
        /// </summary>
        /// <param name="value">the value</param>
        /// <param name="parameterName">Name of Parameter</param>
        /// <param name="guidDomain">Guid of domain for which we wan't to set the value</param>
        /// <param name="applicationShortName">if null our admin manage the request</param>
        public void SetValueForDomain(
            string parameterName,
            string guidDomain,
            string value,
            string applicationShortName = null)
        {
            try
            {
                // value doubles as the default of a newly created definition, so the first domain
                // write also sets the global default.
                var parameter = GetParameterDef(applicationShortName, parameterName, value);
                // At most one targeted row per parameter and domain guid is expected; an existing
                // one is updated rather than duplicated.
                var targetedParameter = CContext.Database.Queryable<CTargetedParameter>().Where
                    (cp => cp.ParameterGuid == parameter.Guid && cp.GuidWho == guidDomain)
                    .FirstOrDefault();
                // A new domain row uses the domain guid both as target and as DomainGuid.
                if (targetedParameter == null)
                {
                    targetedParameter = new CTargetedParameter
                    {
                        GuidWho = guidDomain,
                        GuidWhoType = EGuidType.Domain,
                        ParameterGuid = parameter.Guid,
                        DomainGuid = guidDomain
                    };
                }
                // Set after the create-or-reuse branch so both paths store the new value.
                targetedParameter.Value = value;
                SaveTargetedParameter(targetedParameter);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Will set the value for a user
        /// </summary>
        /// <param name="guidUser">The guid of the user to target</param>
        /// <param name="value">the value</param>
        /// <param name="parameterName">Name of Parameter</param>
        /// <param name="applicationShortName">if null our admin manage the request</param>
        public void SetValueForUser(
            string parameterName,
            string guidUser,
            string value,
            string applicationShortName = null)
        {
            try
            {
                // The user's domain is stored on the row as DomainGuid; an unknown user guid
                // leaves it null but the row is still written.
                var domainGuid = CContext.Database.Queryable<CContact>().Where(cp => cp.Guid == guidUser).Select(cp => cp.DomainGuid).FirstOrDefault();
                // As in the domain case, a first write for an unknown name creates the definition
                // with this value as its default.
                var parameter = GetParameterDef(applicationShortName, parameterName, value);
                var targetedParameter = CContext.Database.Queryable<CTargetedParameter>().Where
                    (cp => cp.ParameterGuid == parameter.Guid && cp.GuidWho == guidUser)
                    .FirstOrDefault();
                if (targetedParameter == null)
                {
                    targetedParameter = new CTargetedParameter
                    {
                        GuidWho = guidUser,
                        GuidWhoType = EGuidType.User,
                        ParameterGuid = parameter.Guid,
                        DomainGuid = domainGuid
                    };
                }
                targetedParameter.Value = value;
                SaveTargetedParameter(targetedParameter);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Will set the value for a group
        /// </summary>
        /// <param name="guidGroup">The guid of the group to target</param>
        /// <param name="value">the value</param>
        /// <param name="parameterName">Name of Parameter</param>
        /// <param name="applicationShortName">if null our admin manage the request</param>
        public void SetValueForGroup(
            string parameterName,
            string guidGroup,
            string value,
            string applicationShortName = null)
        {
            try
            {
                // A group's DomainGuid comes from the group table; an unknown group guid gives a
                // null DomainGuid.
                var domainGuid = CContext.Database.Queryable<CGroup>().Where(cp => cp.Guid == guidGroup).Select(cp => cp.DomainGuid).FirstOrDefault();
                var parameter = GetParameterDef(applicationShortName, parameterName, value);
                var targetedParameter = CContext.Database.Queryable<CTargetedParameter>().Where
                    (cp => cp.ParameterGuid == parameter.Guid && cp.GuidWho == guidGroup)
                    .FirstOrDefault();
                if (targetedParameter == null)
                {
                    targetedParameter = new CTargetedParameter
                    {
                        GuidWho = guidGroup,
                        GuidWhoType = EGuidType.Group,
                        ParameterGuid = parameter.Guid,
                        DomainGuid = domainGuid
                    };
                }
                targetedParameter.Value = value;
                SaveTargetedParameter(targetedParameter);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Will add the value for the given miniParameter
        /// </summary>
        /// <param name="guidGroup">The guid of the parameters group to target</param>
        /// <param name="miniParameter">the value</param>
        public void SetValueForParametersGroup(
            string guidGroup,
            CMiniParameter miniParameter)
        {
            try
            {
                var domainGuid = CContext.Database.Queryable<CGroup>().Where(cp => cp.Guid == guidGroup).Select(cp => cp.DomainGuid).FirstOrDefault();
                // The mini parameter supplies the application short name, name and value; the
                // value also becomes the default of a newly created definition.
                var parameter = GetParameterDef(miniParameter.Application, miniParameter.Name, miniParameter.Value);
                var targetedParameter = CContext.Database.Queryable<CTargetedParameter>().Where
                    (cp => cp.ParameterGuid == parameter.Guid && cp.GuidWho == guidGroup)
                    .FirstOrDefault();
                if (targetedParameter == null)
                {
                    targetedParameter = new CTargetedParameter
                    {
                        GuidWho = guidGroup,
                        GuidWhoType = EGuidType.ParametersGroup,
                        ParameterGuid = parameter.Guid,
                        DomainGuid = domainGuid
                    };
                }
                targetedParameter.Value = miniParameter.Value;
                SaveTargetedParameter(targetedParameter);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Will add the value for the given miniParameters
        /// </summary>
        /// <param name="guidGroup">The guid of the group to target</param>
        /// <param name="miniParameters">the values</param>
        public void SetValuesForGroup(
            string guidGroup,
            CMiniParameter[] miniParameters)
        {
            try
            {
                // Each entry goes through SetValueForGroup, which catches its own errors, so one
                // failing entry is logged and the loop continues; a null array throws here and is
                // logged.
                foreach (var miniParameter in miniParameters)
                {
                    SetValueForGroup(miniParameter.Name, guidGroup, miniParameter.Value, miniParameter.Application);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

        }

        public void SetValueForInstall<T>(
            string parameterName,
            T value,
            string applicationShortName = null)
        {
            // Values are stored through ToString, so enums are saved by name and numbers in the
            // current culture's format, matching what GetValue<T> parses back.
            SetValueForInstall(parameterName, value == null ? null : value.ToString(), applicationShortName);
        }

        public void SetValueForDomain<T>(
            string parameterName,
            string guidDomain,
            T value,
            string applicationShortName = null)
        {
            SetValueForDomain(parameterName, guidDomain, value == null ? null : value.ToString(), applicationShortName);
        }

        public void SetValueForUser<T>(
            string parameterName,
            string guidUser,
            T value,
            string applicationShortName = null)
        {
            SetValueForUser(parameterName, guidUser, value == null ? null : value.ToString(), applicationShortName);
        }

        public void SetValueForGroup<T>(
            string parameterName,
            string guidGroup,
            T value,
            string applicationShortName = null)
        {
            SetValueForGroup(parameterName, guidGroup, value == null ? null : value.ToString(), applicationShortName);
        }

        /// <summary>
        /// [Legacy] For AdminWebService/ParametersController.asmx (use .SetParametersForUser)
        /// </summary>
        /// <param name="guidToken"></param>
        /// <returns></returns>
        public CMiniParameter[] GetParametersByUser(
            string guidToken)
        {
            try
            {
                // Always uses the older format, whatever the caller's version.
                return Get409xParametersByUser(guidToken);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// For : MigrateSmartClient/ParametersController.asmx (use .SetParametersForUser)
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="Version"></param>
        /// <returns></returns>
        public CMiniParameter[] GetParametersByUser(
            string guidToken,
            ESystemVersion Version)
        {
            CMiniParameter[] results = null;
            try
            {

                // Chooses the result shape by client version; any version not listed leaves
                // results null.
                switch (Version)
                {
                    case ESystemVersion.s400:
                    case ESystemVersion.s410:
                    case ESystemVersion.s420:
                    case ESystemVersion.s430:
                        // These versions receive name, value, category and application only.
                        results = Get409xParametersByUser(guidToken);
                        break;
                    case ESystemVersion.s500:
                        // This version also receives the IsEditable and IsDisplay flags.
                        results = Get50xParametersByUser(guidToken);
                        break;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
            // Also null when the helper itself caught an error and returned null.
            return results;
        }

        /// <summary>
        /// Get valued parameters for user
        /// </summary>
        /// <returns></returns>
        private CMiniParameter[] Get409xParametersByUser(string guidToken)
        {
            try
            {
                // The token resolves to the contact; an invalid token makes a later line throw and
                // the method returns null.
                CContact user = CContext.Controllers.Tokens.GetUserByToken(guidToken, true);
                string[] groupsGuids = CContext.Controllers.Admin.GetGroupsGuidsByUser(user.Guid);
                List<string> lusergroupdomain = new List<string>();
                lusergroupdomain.Add(user.Guid);
                lusergroupdomain.Add(user.DomainGuid);
                // Unlike GetValue, user.DomainGuid is added even when null, and a null group array
                // makes AddRange throw, giving a null result.
                lusergroupdomain.AddRange(groupsGuids);

                // Only CLIENT-type definitions with both a category and an application are sent to
                // the client.
                List<CParameter> parameters = CContext.Database.Queryable<CParameter>().Where(
                    cpa => cpa.Category != null
                    && cpa.ApplicationGuid != null
                    && cpa.ParameterType == (int)TWS_Constants.EParameterType.CLIENT).ToList();
                // All targeted values for the user, domain and groups are loaded once, ordered by
                // GuidWhoType, so the first match per parameter below is the one whose type sorts
                // lowest, as in GetValue.
                List<CTargetedParameter> targetedParameters = CContext.Database.Queryable<CTargetedParameter>().Where
                    (cp => lusergroupdomain.Contains(cp.GuidWho)).OrderBy(cp => cp.GuidWhoType).ToList();
                List<CMiniParameter> listMP = new List<CMiniParameter>();
                foreach (var parameter in parameters)
                {
                    string serviceName = CTwsApplicationsGuids.Parse(parameter.ApplicationGuid);
                    // Resolved in memory per parameter; with no targeted row the definition's
                    // default is sent.
                    var targetedParameter = targetedParameters.Where(e => e.ParameterGuid == parameter.Guid).FirstOrDefault();
                    var parameterValue = targetedParameter == null ? parameter.DefaultValue : targetedParameter.Value;
                    // The legacy V4Name replaces Name when set, e.g. Name "Export.Path" with
                    // V4Name "ExportPath" is sent as "ExportPath".
                    var parameterName = String.IsNullOrEmpty(parameter.V4Name) ? parameter.Name : parameter.V4Name;
                    listMP.Add(new CMiniParameter
                    {
                        Application = serviceName,
                        Category = parameter.Category,
                        Name = parameterName,
                        Value = parameterValue
                    });
                }
                return listMP.ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Get valued parameters for user
        /// </summary>
        /// <returns></returns>
        private CMiniParameter[] Get50xParametersByUser(string guidToken)
        {
            try
            {
                CContact user = CContext.Controllers.Tokens.GetUserByToken(guidToken, true);
                string[] groupsGuids = CContext.Controllers.Admin.GetGroupsGuidsByUser(user.Guid);
                List<string> lusergroupdomain = new List<string>();
                lusergroupdomain.Add(user.Guid);
                lusergroupdomain.Add(user.DomainGuid);
                lusergroupdomain.AddRange(groupsGuids);
                //recuperer tous les parameters, seulement pour les clients
                List<CParameter> parameters = CContext.Database.Queryable<CParameter>().Where(
                    cpa => cpa.Category != null
                    && cpa.ApplicationGuid != null
                    && cpa.ParameterType == (int)TWS_Constants.EParameterType.CLIENT).ToList();
                // DISPLAY and EDITABLE definitions are companion rows that point to a CLIENT
                // definition through BaseOnGuid and hold a boolean text.
                List<CParameter> displayParameters = CContext.Database.Queryable<CParameter>().Where(
                    cpa => cpa.Category != null
                    && cpa.ApplicationGuid != null
                    && cpa.ParameterType == (int)TWS_Constants.EParameterType.DISPLAY).ToList();
                // Loaded separately so each client parameter can find its editable companion in
                // memory.
                List<CParameter> editableParameters = CContext.Database.Queryable<CParameter>().Where(
                    cpa => cpa.Category != null
                    && cpa.ApplicationGuid != null
                    && cpa.ParameterType == (int)TWS_Constants.EParameterType.EDITABLE).ToList();
                //recuperer toutes les valeurs de targetedparameter qui sont pour le user ou son domaine ou l un de ses groupes
                List<CTargetedParameter> targetedParameters = CContext.Database.Queryable<CTargetedParameter>().Where
                    (cp => lusergroupdomain.Contains(cp.GuidWho)).OrderBy(cp => cp.GuidWhoType).ToList();
                List<CMiniParameter> listMP = new List<CMiniParameter>();
                foreach (var parameter in parameters)
                {
                    var serviceName = CTwsApplicationsGuids.Parse(parameter.ApplicationGuid);
                    //Valeur de editable
                    CParameter paramedit = editableParameters.Where(e => e.BaseOnGuid == parameter.Guid).FirstOrDefault();
                    // A parameter without an editable companion is editable.
                    bool IsEditable = true;
                    if (paramedit != null)
                    {
                        var targetedParameteredit = targetedParameters.Where(e => e.ParameterGuid == paramedit.Guid).FirstOrDefault();
                        var parameterValueedit = targetedParameteredit == null ? paramedit.DefaultValue : targetedParameteredit.Value;
                        // Compared in lower case, so "True" or "TRUE" gives true and any other
                        // text, such as "1" or "yes", gives false; a null value throws and the
                        // whole method returns null.
                        IsEditable = parameterValueedit.ToLower() == "true";
                    }
                    // valeur du Display
                    CParameter paramdis = displayParameters.Where(e => e.BaseOnGuid == parameter.Guid).FirstOrDefault();
                    // A parameter without a display companion is displayed; the flag is resolved
                    // the same way as the editable one.
                    bool IsDisplay = true;
                    if (paramdis != null)
                    {
                        var targetedParameterdis = targetedParameters.Where(e => e.ParameterGuid == paramdis.Guid).FirstOrDefault();
                        var parameterValuedis = targetedParameterdis == null ? paramdis.DefaultValue : targetedParameterdis.Value;
                        IsDisplay = parameterValuedis.ToLower() == "true";
                    }

                    // The client value uses the same lowest-GuidWhoType rule as the flags; unlike
                    // the older format, Name is sent as is, without V4Name.
                    var targetedParameterparamvalue = targetedParameters.Where(e => e.ParameterGuid == parameter.Guid).FirstOrDefault();
                    var targetedParameterValue = targetedParameterparamvalue == null ? parameter.DefaultValue : targetedParameterparamvalue.Value;
                    listMP.Add(new CMiniParameter
                    {
                        Application = serviceName,
                        Category = parameter.Category,
                        Name = parameter.Name,
                        Value = targetedParameterValue,
                        IsEditable = IsEditable,
                        IsDisplay = IsDisplay
                    });
                }
                return listMP.ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// For : MigrateSmartClient/ParametersController.asmx (use .SetParametersForUser)
        /// Set parameters and value for user
        /// </summary>
        /// <param name="guidToken"></param>
        /// <param name="miniParameters"></param>
        /// <returns></returns>
        public int SetParametersForUser(
            string guidToken,
            CMiniParameter[] miniParameters)
        {
            try
            {
                // The token must resolve to a user; otherwise the loop fails and -10 is returned.
                var user = CContext.Controllers.Tokens.GetUserByToken(guidToken, true);
                foreach (var miniParameter in miniParameters)
                {
                    // Writes with no application short name, so each name is found or created
                    // without an application filter.
                    SetValueForUser(miniParameter.Name, user.Guid, miniParameter.Value, null);
                }
                // 0 means the loop finished; SetValueForUser logs its own failures, so an entry
                // that failed to save still ends here.
                return 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                // -10 is returned for a bad token, a null array or any other error that escaped
                // the loop.
                return -10;
            }
        }

        /// <summary>
        /// For : TWSAdmin.exe
        /// </summary>
        /// <returns></returns>
        public CParameter[] GetAll()
        {
            CParameter[] results = null;
            try
            {
                // Loads every definition without a filter; on error null is returned rather than
                // an empty array.
                results = CContext.Database.Queryable<CParameter>().ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return results;
        }

        /// <summary>
        /// Just for .VB6
        /// </summary>
        /// <returns></returns>
        public CParameter[] GetByApplication(
            string applicationShortName)
        {
            CParameter[] results = null;
            try
            {
                // The short name is resolved to an application guid; if it resolves to null, the
                // query matches definitions with no application.
                var applicationGuid = CTwsApplicationsGuids.Get(applicationShortName);
                results = CContext.Database.Queryable<CParameter>().Where(e => e.ApplicationGuid == applicationGuid).ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return results;
        }

        /// <summary>
        /// Get specific value by parameter and user
        /// </summary>
        /// <returns></returns>
        public CMiniParameter GetParameter(
            string parameterName,
            string guidUser,
            string guidDomain)
        {
            // Looks up by name across all applications; no definition is created here, and an
            // unknown name makes the next line throw to the caller, since this method has no try
            // block.
            var parameter = CContext.Database.Queryable<CParameter>().FirstOrDefault(e => e.Name == parameterName);
            var application = CTwsApplicationsGuids.Parse(parameter.ApplicationGuid);
            // Requires an exact match on both domain and target guid, so only a value set directly
            // on this user (or on this domain when guidUser is the domain guid) is found; group
            // and domain values of a user are not merged in as GetValue does.
            CTargetedParameter targetedParameter = CContext.Database.Queryable<CTargetedParameter>()
                .FirstOrDefault(e => e.ParameterGuid == parameter.Guid && e.DomainGuid == guidDomain && e.GuidWho == guidUser);
            // Falls back to the definition's default when no row matches exactly.
            var value = targetedParameter == null ? parameter.DefaultValue : targetedParameter.Value;
            return new CMiniParameter()
            {
                Application = application,
                Category = parameter.Category,
                Name = parameter.Name,
                Value = value
            };
        }

        /// <summary>
        /// For : MigrateSmartClient/ParametersController.asmx (use .SetParametersForUser)
        /// </summary>
        /// <param name="miniParameter"></param>
        /// <returns></returns>
        public int SetParameter(string guidUser, CMiniParameter miniParameter)
        {
            try
            {
                // No application short name is passed, so the name is resolved without an
                // application filter; errors inside SetValueForUser are logged there, so 0 is
                // returned even then.
                SetValueForUser(miniParameter.Name, guidUser, miniParameter.Value);
                return 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return -10;
            }
        }

        /// <summary>
        /// For : TWSAdmin.exe
        /// </summary>
        /// <param name="guidParameter"></param>
        /// <returns></returns>
        public CTargetedParameter[] GetTargetedParametersByParameter(
            string guidParameter,
            string guidDomain)
        {
            CTargetedParameter[] results = null;
            try
            {
                // Lists every targeted value of one parameter inside one domain, then adds a
                // readable label to each for display.
                results = CContext.Database.Queryable<CTargetedParameter>()
                    .Where(e => e.ParameterGuid == guidParameter && e.DomainGuid == guidDomain)
                    .ToArray();
                if (results != null)
                {
                    // Splits target guids by kind so each kind is resolved with a single
                    // GetMiniData call; parameters-group rows are not resolved and keep a null
                    // label.
                    var usersGuids = results.Where(e => e.GuidWhoType == EGuidType.User).Select(e => e.GuidWho).ToArray();
                    var domainsGuids = results.Where(e => e.GuidWhoType == EGuidType.Domain).Select(e => e.GuidWho).ToArray();
                    var groupsGuids = results.Where(e => e.GuidWhoType == EGuidType.Group).Select(e => e.GuidWho).ToArray();
                    var miniDatas = new List<CMiniData>();
                    // Skips the lookup when no row of that kind exists, and ignores a null or
                    // empty answer.
                    if (usersGuids != null && usersGuids.Length > 0)
                    {
                        var usersMiniDatas = CContext.Controllers.Admin.GetMiniData(EGuidType.User, usersGuids);
                        if (usersMiniDatas != null && usersMiniDatas.Length > 0)
                        {
                            miniDatas.AddRange(usersMiniDatas);
                        }
                    }
                    if (groupsGuids != null && groupsGuids.Length > 0)
                    {
                        var groupsMiniDatas = CContext.Controllers.Admin.GetMiniData(EGuidType.Group, groupsGuids);
                        if (groupsMiniDatas != null && groupsMiniDatas.Length > 0)
                        {
                            miniDatas.AddRange(groupsMiniDatas);
                        }
                    }
                    if (domainsGuids != null && domainsGuids.Length > 0)
                    {
                        var domainsMiniDatas = CContext.Controllers.Admin.GetMiniData(EGuidType.Domain, domainsGuids);
                        if (domainsMiniDatas != null && domainsMiniDatas.Length > 0)
                        {
                            miniDatas.AddRange(domainsMiniDatas);
                        }
                    }
                    // Matches labels by guid; a guid with no mini data gets a null label.
                    foreach (var e in results)
                    {
                        e.GuidWhoLabel = miniDatas.Where(md => md.Guid == e.GuidWho).Select(md => md.Label).FirstOrDefault();
                    }
                    // Sorted by label with the default string ordering, so unlabeled rows (null)
                    // come first.
                    results = results.OrderBy(tp => tp.GuidWhoLabel).ToArray();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return results;
        }

        /// <summary>
        /// For : TWSAdmin.exe
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public CResult<CParameter> Save(CParameter parameter)
        {
            CResult<CParameter> resultat = new CResult<CParameter>();

            try
            {
                // The database result is returned as is, so a save error reported there reaches
                // the caller even though no exception was thrown.
                resultat = CContext.Database.Save<CParameter>(parameter);
                // Clients are notified by name only when the name is non-blank; an unnamed
                // definition is saved silently.
                if (!String.IsNullOrWhiteSpace(parameter.Name))
                {
                    CContext.Controllers.Update.SignalUpdate(EUpdateWhat.Parameters, parameter.Name, true);
                }
            }
            catch (Exception ex)
            {
                // On an exception the caller gets an empty result carrying only the message.
                resultat.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return resultat;
        }

        /// <summary>
        /// For : TWSAdmin.exe
        /// </summary>
        /// <param name="targetedParameter"></param>
        /// <returns></returns>
        public CResult<CTargetedParameter> SaveTargetedParameter(CTargetedParameter targetedParameter)
        {
            CResult<CTargetedParameter> resultat = new CResult<CTargetedParameter>();

            try
            {
                // A targeted value must reference a definition; without one the exception below is
                // caught in this method and its text becomes the result's error message.
                if (String.IsNullOrEmpty(targetedParameter.ParameterGuid))
                {
                    throw new CTwsException("2,Ce targetedParameter n'a pas de guid pour le parametre");
                }
                resultat = CContext.Database.Save<CTargetedParameter>(targetedParameter);
                // The definition's name is looked up after the save so the update signal carries
                // the name that readers use.
                var parameterName = CContext.Database.Queryable<CParameter>().Where(tp => tp.Guid == targetedParameter.ParameterGuid).Select(tp => tp.Name).FirstOrDefault();
                if (!String.IsNullOrWhiteSpace(parameterName))
                {
                    CContext.Controllers.Update.SignalUpdate(EUpdateWhat.Parameters, parameterName, true);
                }
            }
            catch (Exception ex)
            {
                resultat.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return resultat;
        }

        /// <summary>
        /// For : TWSAdmin.exe
        /// </summary>
        /// <param name="guidsParameters"></param>
        /// <returns></returns>
        public CResult Delete(string[] guidsParameters)
        {
            CResult resultat = new CResult();

            try
            {
                // Deletes definitions by guid in one call; no update is signaled, and targeted
                // values of those definitions are not deleted here.
                resultat = CContext.Database.Delete<CParameter>(guidsParameters, 10000);
            }
            catch (Exception ex)
            {
                resultat.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return resultat;
        }

        /// <summary>
        /// For : TWSAdmin.exe
        /// </summary>
        /// <param name="guidsTargetedParameters"></param>
        /// <returns></returns>
        public CResult DeleteTargetedParameters(string[] guidsTargetedParameters)
        {
            CResult resultat = new CResult();

            try
            {
                // Collects each row's ParameterGuid before deleting, because the rows can no
                // longer be read afterwards to find which names to signal.
                var parameterNames = CContext.Database.Queryable<CTargetedParameter>()
                    .Where(tp => guidsTargetedParameters.Contains(tp.Guid))
                    .Select(tp => tp.ParameterGuid).ToArray();
                // Guids that match no row contribute nothing to the list above, so only parameters
                // that really had targeted rows are signaled.
                resultat = CContext.Database.Delete<CTargetedParameter>(guidsTargetedParameters, 10000);
                if (parameterNames != null && parameterNames.Length > 0)
                {
                    // Guids are turned into names in one query and all of them are signaled in a
                    // single call.
                    var names = CContext.Database.Queryable<CParameter>().Where(tp => parameterNames.Contains(tp.Guid)).Select(tp => tp.Name).ToArray();
                    if (names != null && names.Length > 0)
                    {
                        CContext.Controllers.Update.SignalUpdate(EUpdateWhat.Parameters, names);
                    }
                }
            }
            catch (Exception ex)
            {
                resultat.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return resultat;
        }
    }
}
