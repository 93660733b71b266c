/*
 * Filters a bound ObservableCollection<CMediaFileExt> for display by removing entries chosen by
 * '+'-separated rule names in the converter parameter. Each recognised rule adds matching items to
 * an exclusion list, and the result is a new collection holding the input items whose Guid matches
 * no excluded item, in their original order. Without a parameter, or after any exception, the
 * input value is returned unchanged, and ConvertBack passes its value through as well.
 */
using System;
using System.Windows.Data;
using System.Collections.ObjectModel;
using SELDAREX_Database;
using SELDAREX_Localizing.Languages;
using SELDAREX_Logger;
using SELDAREX_Constants;
using ZenvoTec;
using System.Linq;
using SELDAREX_Localizing;
using ZenvoTec.ViewModels.Preferences.AudioLibrary;


namespace DalvaTro.Helpers
{
    public class ConvertCMediaFileExtList: IValueConverter
    {
        //Convert the All sounds list in Sounds list with exception (from converter parameter), to display the right sounds in phone sounds comboBox
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if (parameter != null)
                {
                    // E.g. "NoNone+NoActive" gives two rules; names not matched by any branch
                    // below are ignored.
                    string[] ignores = ((string)parameter).Split('+');
                    if (ignores != null && ignores.Length > 0)
                    {
                        ObservableCollection<CMediaFileExt> ignoresValues = new ObservableCollection<CMediaFileExt>();
                        foreach (var ignore in ignores)
                        {
                            if (ignore == "NoAnnouncement")
                            {
                                CLogger.Info("NoAnnouncement ");
                                if (value != null)
                                {
                                    // Excludes every item with Duration above 2999, so 2999 stays
                                    // and 3000 is dropped.
                                    CMediaFileExt[] noAnnouncements = ((ObservableCollection<CMediaFileExt>)value).Where(u => u.Duration > 2999).ToArray();
                                    if (noAnnouncements != null && noAnnouncements.Length > 0)
                                    {
                                        foreach (CMediaFileExt noAnnouncement in noAnnouncements)
                                        {
                                            if(noAnnouncement != null)
                                                ignoresValues.Add(noAnnouncement);
                                        }
                                    }
                                }
                            }
                            else if (ignore == "NoNone")
                            {
                                CLogger.Info("NoNone ");
                                if (value != null)
                                {
                                    // Excludes only the first item whose Name equals the localized
                                    // None label.
                                    CMediaFileExt noNone = ((ObservableCollection<CMediaFileExt>)value).FirstOrDefault(u => u.Name == Language.None);
                                    if (noNone != null)
                                        ignoresValues.Add(noNone);
                                }
                            }
                            else if (ignore == "NoPreset")
                            {
                                CLogger.Info("NoPreset ");
                                if (value != null)
                                {
                                    // NoPreset and NoActive each exclude only the first item whose
                                    // Name contains the Preset or Active string from the
                                    // audio-library preferences; a null Name makes Contains throw,
                                    // and the catch then returns the input unfiltered.
                                    CMediaFileExt noPreset = ((ObservableCollection<CMediaFileExt>)value).FirstOrDefault(u => u.Name.Contains(ViewModelLocator.Preferences.AudioLibrary.Preset));
                                    if (noPreset != null)
                                        ignoresValues.Add(noPreset);
                                }
                            }
                            else if (ignore == "NoActive")
                            {
                                CLogger.Info("NoActive ");
                                if (value != null)
                                {
                                    CMediaFileExt noActive = ((ObservableCollection<CMediaFileExt>)value).FirstOrDefault(u => u.Name.Contains(ViewModelLocator.Preferences.AudioLibrary.Active));
                                    if (noActive != null)
                                        ignoresValues.Add(noActive);
                                }
                            }
                            else if (ignore == "NoTemplatePreset")
                            {
                                CLogger.Info("NoTemplatePreset ");
                                if (value != null)
                                {
                                    // Excludes every AAFT_PRESET item whose State is non-empty.
                                    CMediaFileExt[] noTemplatePreset = ((ObservableCollection<CMediaFileExt>)value).Where(u => u.MediaType == EMediaSELDAREXType.AAFT_PRESET && !String.IsNullOrEmpty(u.State)).ToArray();
                                    if (noTemplatePreset != null && noTemplatePreset.Length > 0)
                                    {
                                        foreach (CMediaFileExt sound in noTemplatePreset)
                                        {
                                            if(sound != null)
                                            ignoresValues.Add(sound);
                                        }
                                    }
                                }
                            }
                        }

                        CLogger.Info("ignoresValues : " + ignoresValues);
                        foreach (CMediaFileExt media in ignoresValues)
                        {
                            CLogger.Info("media name : " + media.Name);
                            CLogger.Info("media guid : " + media.Guid);
                        }

                        ObservableCollection<CMediaFileExt> mediafilesToDisplay = new ObservableCollection<CMediaFileExt>();
                        // With a parameter but a null value the rules add nothing, this loop
                        // throws, and the catch returns null through the final return.
                        foreach (CMediaFileExt media in (ObservableCollection<CMediaFileExt>)value)
                        {
                            CLogger.Info("before if guid is in ignoresValues add sound in convert : " + media.Name);
                            
                            // Matches by Guid rather than by reference, so an item listed by two
                            // rules, or another item sharing an excluded Guid, is still dropped
                            // once.
                            if (ignoresValues.FirstOrDefault(u => u.Guid == media.Guid) == null)
                            {
                                CLogger.Info("add sound in convert : " + media.Name);
                                mediafilesToDisplay.Add(media);
                            }
                        }
                        return mediafilesToDisplay;
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            // Reached when the parameter is null or after an exception was logged.
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // No reverse filtering is done; the target's value goes back as-is.
            return value;
        }
    }
}
