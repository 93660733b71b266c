/*
 * Value converter that maps a rule's ERuleActivationState to a ControlTemplate taken from the
 * application resources, so a bound control shows the matching visual. Both EnabledForAction and
 * EnabledFromDisableFor use the ActionValidTempDisabled template, and NotEnabled uses
 * ActionValidOn. A null value, a non-enum value or an unlisted state yields a new empty
 * ControlTemplate. ConvertBack returns its input unchanged.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using SELDAREX_Constants;

namespace RalmeVik.Forward.RulesManagment.Helpers
{
    public class CActivationState:IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This empty template is the result whenever no case below matches.
            ControlTemplate template = new ControlTemplate();
            if (value != null && value is ERuleActivationState)
            {
                // Example: Enabled selects the "ActionValidEnabled" resource, and the cast relies
                // on that key holding a ControlTemplate.
                switch ((ERuleActivationState)value)
                {
                    case ERuleActivationState.Enabled:
                        template = (ControlTemplate)Application.Current
                            .Resources["ActionValidEnabled"];
                        break;
                     case ERuleActivationState.EnabledForAction:
                        template = (ControlTemplate)Application.Current
                            .Resources["ActionValidTempDisabled"];
                        break;
                       case ERuleActivationState.EnabledFromDisableFor: 
                        template = (ControlTemplate)Application.Current
                            .Resources["ActionValidTempDisabled"];
                        break;
                    case ERuleActivationState.NotEnabled:
                        template = (ControlTemplate)Application.Current
                            .Resources["ActionValidOn"];
                        break;
                  
                        
                }
            }
            return template;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
