/*
 * Picks the call-log icon resource for a bound document or call record. A CDocumentExt contributes
 * its Call unless it is open, and a CCall is used as it is. The chosen call's IncomingCall and
 * Success flags then select one of three application resources.
 */
using System;
using System.Windows.Data;
using System.Windows;
using ZenvoTec.ViewModels.CallerModels.Documents;

namespace DalvaTro.Helpers
{
    public class ConvertCallLogToPicto : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return value;
            }
            
            SELDAREX_Database.CCall call = null;
            if (value is CDocumentExt)
            {
                var doc = value as CDocumentExt;
                if (doc.IsOpen)
                {
                    return null;
                }
                call = doc.Call;
            }
            else if (value is SELDAREX_Database.CCall)
            {
                call = value as SELDAREX_Database.CCall;
            }

            // Any other value type, or a document with no call, yields null.
            if (call == null)
            {
                return null;
            }            
            else if (call.IncomingCall == 1)
            {
                return Application.Current.Resources["CallLogOutgoingCallEnabled"];
            }
            else if (call.Success == 1)
            {
                return Application.Current.Resources["CallLogIncomingCallEnabled"];                
            }
            return Application.Current.Resources["CallLogMissedCallEnabled"];
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
