/*
 * Decides whether an element bound to a media file is shown. Files with no owner GUID, or owned by
 * one of the four default sounds in the audio library preferences, collapse it, and every other
 * case shows it.
 */
using System;
using System.Windows;
using System.Windows.Data;
using SELDAREX_Database;
using SELDAREX_Logger;
using ZenvoTec;

namespace DalvaTro.Helpers
{
    public class ConvertDeleteMediaVisibility : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // A null value skips the check and shows the element.
                if (value != null)
                {
                    // A value that is not a CMediaFile throws here; the catch logs it and falls
                    // back to Visible, as it does for any failure while reading the preferences.
                    CMediaFile media = (CMediaFile)value;                    

                    if (   string.IsNullOrEmpty(media.OwnerGuid)
                        || media.OwnerGuid == ViewModelLocator.Preferences.AudioLibrary.DefaultIncomingCall
                        || media.OwnerGuid == ViewModelLocator.Preferences.AudioLibrary.DefaultIncomingCallInQueue
                        || media.OwnerGuid == ViewModelLocator.Preferences.AudioLibrary.DefaultSoundChat
                        || media.OwnerGuid == ViewModelLocator.Preferences.AudioLibrary.DefaultVoiceMail
                        )
                    {
                        return Visibility.Collapsed;
                    }
                }
                return Visibility.Visible;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return Visibility.Visible;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
