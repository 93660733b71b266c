/*
 * Writes and reads the user's preference parameters. Each SavePreference overload turns its value
 * into text and wraps it in a one-item collection, which is sent to the web service on a
 * background task. Only when the service returns 0 does the continuation copy the new values into
 * matching parameters of the in-memory profile. GetParameter reads only from that in-memory
 * profile and does not call the service. The generic overload converts the stored text to bool,
 * string or int, and for any other type tries JSON and then XML.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using TWS_Logger;
using TWS_Constants;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;
using ZenvoTec;
using Newtonsoft.Json;
using ZenvoTec.WebManager;
using TWS_Database;

namespace ZenvoTec.ViewModels.Preferences
{
    public static class CPreferencesManager
    {
        /// <summary>
        /// Save booleen parameters
        /// </summary>
        /// <param name="parameterName"></param>
        /// <param name="value"></param>
        public static void SavePreference(string parameterName, bool value)
        {
            // Stored as "True"/"False", which is the text that bool.TryParse in GetParameter<bool>
            // reads back.
            SavePreference(parameterName, value ? bool.TrueString : bool.FalseString);
        }

        /// <summary>
        /// Save integer parameters
        /// </summary>
        /// <param name="parameterName"></param>
        /// <param name="value"></param>
        public static void SavePreference(string parameterName, int value)
        {
            // Written with int.ToString() and read back with int.TryParse in GetParameter<int>.
            SavePreference(parameterName, value.ToString());
        }

        /// <summary>
        /// Save parameter in user preference
        /// </summary>
        /// <param name="parameterName"></param>
        /// <param name="value"></param>
        public static void SavePreference(string parameterName, string value)
        {
            // Exceptions raised while building or starting the save are logged and swallowed here.
            // A failure of the service call itself surfaces in the continuation instead.
            try
            {
                TWS_Database.CMiniParameter p = new TWS_Database.CMiniParameter()
                {
                    Name = parameterName,
                    Value = value
                };
                ObservableCollection<TWS_Database.CMiniParameter> obsParam = new ObservableCollection<TWS_Database.CMiniParameter>();
                obsParam.Add(p);
                savePreferences(obsParam);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// save user preferences
        /// </summary>
        /// <param name="obsParam"></param>
        private static void savePreferences(ObservableCollection<TWS_Database.CMiniParameter> obsParam)
        {
            // The continuation gets the parameters sent, to copy their values into the profile.
            var client = CWebServicesManager.Instance.User.Client;
            // The client and token are read on the calling thread before the task starts, so the
            // background call uses the values current at save time.
            string guidToken = ViewModelLocator.Instance.Datas.Token.Guid;
            // The caller returns before the service answers, so the profile is not yet updated
            // when SavePreference returns. The continuation runs whether the call succeeded or
            // threw.
            Task.Run(() => client.SELDAREX_SetParametersForUser(guidToken, obsParam.ToArray()))
                .ContinueWith(t => Client_SELDAREX_SetParametersForUserCompleted(t, obsParam));
        }

        /// <summary>
        /// On preferences saved
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void Client_SELDAREX_SetParametersForUserCompleted(Task<int> e, ObservableCollection<TWS_Database.CMiniParameter> parameters)
        {
            try
            {
                // e.Result rethrows a faulted service call wrapped in an AggregateException, which
                // the catch below logs. A result of 0 means success; any other value is only
                // logged as a warning.
                if (e.Result == 0)
                {
                    CLogger.Info("Preferences saved");
                    // update parameters
                    foreach (var param in parameters)
                    {
                        // Only parameters already present in the profile are updated. A name saved
                        // for the first time is not added to the profile here.
                        var savedParam = GetParameter(param.Name);
                        if (savedParam != null)
                        {
                            savedParam.Value = param.Value;
                        }
                    }
                }
                else
                {
                    CLogger.Warn("Error during save settings");
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// return the user parameter with the given name
        /// </summary>
        /// <returns></returns>
        public static TWS_Database.CMiniParameter GetParameter(string parameterName)
        {
            try
            {
                // Uses an exact, case-sensitive name match, and the first match wins if names
                // repeat. Any exception, such as a null anywhere in the chain, is logged and
                // yields null.
                return ViewModelLocator.Instance.Datas.UserProfile.Parameters.FirstOrDefault(u => u.Name == parameterName);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// return the parameter value converted to T
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="parameterName"></param>
        /// <returns></returns>
        public static T GetParameter<T>(string parameterName)
        {
            try
            {
                var parameter = GetParameter(parameterName);
                // For bool, string and int, a missing parameter yields default(T): false, null or
                // 0.
                if (typeof(T) == typeof(bool))
                {
                    if (parameter == null)
                    {
                        return default(T);
                    }
                    bool boolValue;
                    // Unparsable text gives false, because TryParse sets its output to false on
                    // failure.
                    bool.TryParse(parameter.Value, out boolValue);
                    return (T)(object)boolValue;
                }
                else if (typeof(T) == typeof(string))
                {
                    if (parameter == null)
                    {
                        return default(T);
                    }
                    // A null Value is returned unchanged.
                    return (T)(object)parameter.Value;
                }
                else if (typeof(T) == typeof(int))
                {
                    if (parameter == null)
                    {
                        return default(T);
                    }
                    int intValue;
                    // Unparsable text such as "abc" gives 0.
                    int.TryParse(parameter.Value, out intValue);
                    return (T)(object)intValue;
                }
                else
                {
                    // For other types, a missing or blank value yields a new instance from the
                    // parameterless constructor rather than default(T). A type without such a
                    // constructor throws, and the outer catch logs it and returns default(T).
                    if ((parameter == null) || ((parameter != null) && string.IsNullOrWhiteSpace(parameter.Value)))
                    {
                        return (T)Activator.CreateInstance(typeof(T));
                    }
                    T value = default(T);
                    try
                    {
                        // JSON is tried first. A parse error is ignored and leaves value at
                        // default(T).
                        value = JsonConvert.DeserializeObject<T>(parameter.Value);
                    }
                    catch
                    {
                    }
                    // XML is tried only when JSON produced null, for example with XML text such as
                    // the one CShortCutParameter saves. For a value type T, value is never null,
                    // so XML is never tried.
                    if (value == null)
                    {
                        try
                        {
                            value = value = CTools.XmlDeserialize<T>(parameter.Value);
                        }
                        catch
                        {
                        }
                    }
                    // Returns null for a reference type when both parsers fail.
                    return value;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return default(T);
        }
    }
}
