using System;
using System.Collections.Generic;
using TWS_Constants;
using TWS_Database;

namespace TWS_Interfaces
{
    /// <summary>
    /// Parameters of the installation, the domains, the groups and the users.
    /// </summary>
    public interface IParametersController
    {
        string GetValue(string parameterName, string defaultValue, string guidUserOrDomain = null, string applicationShortName = null);
        T GetValue<T>(string parameterName, T defaultValue = default(T), string guidUserOrDomain = null, string applicationShortName = null);
        T GetSettingValue<T>(string category, string name, T defaultValue);
        string GetParameterValueByDomain(string guidDomain, string guidApplication, string name, string defaultValue);
        string GetDefaultValue(string parameterName);

        void SetValueForInstall(string parameterName, string value, string applicationShortName = null);
        void SetValueForInstall<T>(string parameterName, T value, string applicationShortName = null);
        void SetValueForDomain(string parameterName, string guidDomain, string value, string applicationShortName = null);
        void SetValueForDomain<T>(string parameterName, string guidDomain, T value, string applicationShortName = null);
        void SetValueForUser(string parameterName, string guidUser, string value, string applicationShortName = null);
        void SetValueForUser<T>(string parameterName, string guidUser, T value, string applicationShortName = null);
        void SetValueForParametersGroup(string guidGroup, CMiniParameter miniParameter);
        void SetValuesForGroup(string guidGroup, CMiniParameter[] miniParameters);

        CMiniParameter[] GetParametersByUser(string guidToken, ESystemVersion Version);
        int SetParametersForUser(string guidToken, CMiniParameter[] miniParameters);
        CMiniParameter GetParameter(string parameterName, string guidUser, string guidDomain);
        int SetParameter(string guidUser, CMiniParameter miniParameter);

        CParameter[] GetAll();
        CParameter[] GetByApplication(string applicationShortName);
        CResult<CParameter> Save(CParameter parameter);
        CTargetedParameter[] GetTargetedParametersByParameter(string guidParameter, string guidDomain);
        CResult<CTargetedParameter> SaveTargetedParameter(CTargetedParameter targetedParameter);
        CResult DeleteTargetedParameters(string[] guidsTargetedParameters);
    }
}
