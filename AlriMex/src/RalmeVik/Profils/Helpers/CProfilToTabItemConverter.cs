/*
 * Turns a bound collection of profiles into tab items. The default profile comes first and the
 * rest are sorted by name. Each tab's content applies the ControlTemplate passed as the converter
 * parameter, with the profile as its data context. Only non-default profiles get the
 * delete-profile command as their remove action. Any exception is logged and yields null;
 * conversion back is not supported.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Controls;
using DalvaTro;
using System.Windows.Input;
using ZenvoTec.ViewModels.Preferences.Profils;
using TWS_Logger;
using ZenvoTec;

namespace RalmeVik.Profils.Helpers
{
    public class CProfilToTabItemConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // A null value returns null without logging; a non-enumerable value throws here
                // and is logged.
                IEnumerable   lst  = (IEnumerable)value;

                if (lst != null)
                {
                    ControlTemplate ct = (ControlTemplate)parameter;

                    List<MyTabItemsTop> itms = new List<MyTabItemsTop>();

                    // The as-cast needs an ObservableCollection<CProfileExt>; any other collection
                    // gives null, OrderBy throws, and the catch returns null.
                    var order1 = (lst as ObservableCollection<CProfileExt>).OrderBy(u => u.Name);
                    // OrderByDescending is a stable sort, so profiles with IsDefault true come
                    // first and each group keeps the name order from order1.
                    var order2 = order1.OrderByDescending(u => u.IsDefault);

                    foreach (CProfileExt r in order2)
                    {
                        ICommand command = null;

                        // Leaving command null for the default profile gives its tab no remove
                        // action.
                        if (r.IsDefault == false)
                        {
                           command  = ViewModelLocator.Preferences.ProfilesParameter.Command_DeleteProfil;
                        }
                                                
                        MyTabItemsTop t = new MyTabItemsTop
                        {
                            DataContext      = r,
                            Title            = r.NameExt,
                            Content          = new ContentControl { Template = ct, DataContext = r },
                            Remove           = command,
                            RemoveParameter  = r,
                            ActiveColor      = r.IsActive,
                        };

                        itms.Add(t);
                    }
                    return itms;
                }
                return null;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
