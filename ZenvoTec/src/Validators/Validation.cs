/*
 * Runs MEF-composed validation rules against a property value and records the first failure
 * through the base class's error methods. The constructor composes rules only on the Windows
 * platform and only out of browser. If it is called off the UI thread, composition is handed to
 * the dispatcher. ValidateValue wraps IsPropertyValid and returns null on success, or the
 * property's message from GetErrorMessageForProperty on failure.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Windows;
using TWS_Logger;
using ZenvoTec.Utils;
using Validators.Rules;

namespace Validators
{
    public class Validation : ValidationBase, IValidator
    {
        public Validation()
        {
            try
            {
                if (CSettings.PlatformOS ==
                    TWS_Constants.EPlatformOS.WINDOWS)
                {
                    if (Deployment.Current.Dispatcher.CheckAccess())
                    {
                        satisfyImports();
                    }
                    else
                    {
                        // Queued with BeginInvoke, so the rules can still be null right after the
                        // constructor returns; IsPropertyValid handles that as an empty rule list.
                        Deployment.Current.Dispatcher.BeginInvoke(satisfyImports);
                    }
                }
            }
            catch (Exception exception)
            {
                CLogger.Error(exception);
            }
        }
        [ImportMany]
        public IEnumerable<IValidationRule> CalculatorValidationRules { get; set; }

        private void satisfyImports()
        {
            // Rules are composed only when running out of browser. In the browser,
            // CalculatorValidationRules stays null and IsPropertyValid treats it as an empty
            // rule list.
            if (Application.Current.IsRunningOutOfBrowser)
            {
                CompositionInitializer.SatisfyImports(this);
            }
        }

        public string ValidateValue(string propertyName, string value, params ValidatorType[] type)
        {
            var isValid = IsPropertyValid(propertyName, value, type);
            if (!isValid)
            {
                return GetErrorMessageForProperty(propertyName);
            }
            return null;
        }

        public bool IsPropertyValid(string propertyName, string value, params ValidatorType[] type)
        {
            // Clears the property's earlier errors before checking again, so a passing value
            // leaves no stale error behind.
            RemoveErrors(propertyName);
            // Only rules whose Type is among the requested types run, so a call with no types runs
            // no rule and returns true. Evaluation stops at the first failing rule, so each call
            // adds at most one error.
            foreach (var rule in (CalculatorValidationRules ?? Enumerable.Empty<IValidationRule>())
                                   .Where(u => type.Contains(u.Type)))
            {
                if (!rule.IsValid(value))
                {
                    AddError(propertyName, rule.ErrorMessage);
                    return false;
                }
            }
            return true;
        }
    }
}
