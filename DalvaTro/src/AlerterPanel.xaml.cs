/*
 * Renders an alert panel for a contact or a call, either from an XML layout template or as a web
 * page, and rebuilds it whenever the bound alerter, contact or connection reports a property
 * change. Loading the root hooks DataContextChanged, which sets up weak property-change
 * subscriptions, and every notification leads to Refresh, which clears the root and rebuilds it
 * according to the view model's mode. Template text, image sources, button targets and list URLs
 * all pass through replaceTags, which fills "[-Tag-]" placeholders from the contact, the user's
 * own contact and the connection. Buttons store an "exe|..." or "tws|..." string in their Tag,
 * which the click handler splits to start a program or open a window. Lists post contact fields to
 * a URL and fill themselves asynchronously. The _currentColorNameChoosen and _commandLineValues
 * fields are state shared between the template builder and the tag replacement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.ViewModels;
using ZenvoTec.ViewModels.AlerterModels;
using ZenvoTec.ViewModels.CallerModels.Contacts;
using ZenvoTec.ViewModels.Preferences;
using DalvaTro.UserControls.UserWindow;
using TWS_Constants;
using ZenvoTec.Utils;
using TWS_Localizing.Languages;
using DalvaTro.Extensions;
using TWS_Database;
using System.Windows.Input;
using DalvaTro.PopUp;
using System.Net.Http;
using System.Runtime.InteropServices.Automation;
using System.Reflection;
using Telvirex.TWS.GenericClass;
using Newtonsoft.Json.Linq;

namespace DalvaTro
{
    public partial class AlerterPanel : UserControl
    {
        #region Properties

        /// <summary>
        /// Set by a "color" template element and read by replaceTags for the [-ColorName-] tag, so
        /// only elements that come after the color element in document order can use it. Refresh
        /// does not reset it, so it keeps its value when the panel is rebuilt.
        /// </summary>
        private string _currentColorNameChoosen;

        /// <summary>
        /// True only while a button's exe attribute goes through replaceTags. It makes replaceTag
        /// pass each substituted value through commandLineArgument instead of inserting it raw.
        /// </summary>
        private bool _commandLineValues;

        /// <summary>
        /// View's ViewModel (passed by the parent window)
        /// </summary>
        public static readonly DependencyProperty ViewModelProperty =
         DependencyProperty.Register("ViewModel",
                 typeof(AlerterViewModel),
                 typeof(AlerterPanel),
                 null);

        /// <summary>
        /// View's ViewModel (passed by the parent window)
        /// </summary>
        public AlerterViewModel ViewModel
        {
            set { SetValue(ViewModelProperty, value); }
            get { return (AlerterViewModel)GetValue(ViewModelProperty); }
        }
        /// <summary>
        /// The only characters UrlEncode percent-encodes; every other character passes through
        /// unchanged, e.g. '#' becomes "%23" and '@' becomes "%40".
        /// </summary>
        string reservedCharacters = "!*'();@+$,#[]";

        #endregion

        #region Constructor

        /// <summary>
        /// The panel starts collapsed. Unloaded is hooked on the control itself but Loaded on the
        /// root panel. An exception from InitializeComponent is logged rather than thrown, and in
        /// that case the event hooks after it are not attached.
        /// </summary>
        public AlerterPanel()
        {
            try
            {
                InitializeComponent();
                Visibility = Visibility.Collapsed;
                this.Unloaded += new RoutedEventHandler(AlerterPanel_Unloaded);
                this.AlerterPanelRoot.Loaded += new RoutedEventHandler(AlerterPanel_Loaded);
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
            }
        }

        /// <summary>
        /// DataContextChanged is attached only once the root has loaded. The immediate Refresh
        /// draws whatever context is already present, since no change event will fire for a context
        /// that was set before loading.
        /// </summary>
        void AlerterPanel_Loaded(object sender, RoutedEventArgs e)
        {
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(AlerterPanel_DataContextChanged);
            this.Refresh();
        }

        void AlerterPanel_Unloaded(object sender, RoutedEventArgs e)
        {
            // Removing a freshly built delegate works because delegate equality compares target
            // and method, not instance.
            this.DataContextChanged -= new DependencyPropertyChangedEventHandler(AlerterPanel_DataContextChanged);
        }

        /// <summary>
        /// Acts only on a non-null context that differs from the old one. The Catel weak listeners
        /// let the alerter, person and connection raise change events without keeping this panel
        /// alive. Any of them changing leads to a full Refresh.
        /// </summary>
        void AlerterPanel_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.DataContext != null && e.NewValue != e.OldValue)
            {
                // An alerter wraps an optional person and an optional connection; each one that is
                // present gets its own subscription.
                if (this.DataContext is CAlerter)
                {
                    var ds = (this.DataContext as CAlerter);
                    Catel.WeakEventListener<AlerterPanel, CAlerter>.SubscribeToWeakPropertyChangedEvent(this, ds, DataContext_PropertyChanged, "PropertyChanged");
                    if (ds.Person != null)
                    {
                        Catel.WeakEventListener<AlerterPanel, CContactExt>.SubscribeToWeakPropertyChangedEvent(this, ds.Person, DataContext_PropertyChanged, "PropertyChanged");
                    }
                    if (ds.Connection != null)
                    {
                        Catel.WeakEventListener<AlerterPanel, CGenericConnection>.SubscribeToWeakPropertyChangedEvent(this, ds.Connection, DataContext_PropertyChanged, "PropertyChanged");
                    }
                }
                else if (this.DataContext is CContactExt)
                {
                    // A bare contact carries its own connection, which is subscribed alongside it
                    // when present.
                    var ds = this.DataContext as CContactExt;

                    Catel.WeakEventListener<AlerterPanel, CContactExt>.SubscribeToWeakPropertyChangedEvent(this, ds, DataContext_PropertyChanged, "PropertyChanged");
                    if (ds.Connection != null)
                    {
                        Catel.WeakEventListener<AlerterPanel, CGenericConnection>.SubscribeToWeakPropertyChangedEvent(this, ds.Connection, DataContext_PropertyChanged, "PropertyChanged");
                    }
                }
                this.Refresh();
            }
        }

        /// <summary>
        /// No filtering by property name: every change on any subscribed object rebuilds the whole
        /// panel.
        /// </summary>
        public void DataContext_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.Refresh();
        }
        #endregion

        #region Refresh
        /// <summary>
        /// Derives the person and connection from whichever context type is bound. For any other
        /// type, or null, the panel is left as it is rather than cleared. A missing ViewModel
        /// throws inside the try and is only logged. An exception during building leaves whatever
        /// children were already added.
        /// </summary>
        public void Refresh()
        {
            try
            {
                // Locking the type object serializes rebuilds across every AlerterPanel instance,
                // not just this one.
                lock (typeof(AlerterPanel))
                {
                    bool ok = false;
                    CGenericConnection connection = null;
                    CContactExt data = null;
                    if (DataContext is CAlerter)
                    {
                        ok = true;
                        data = (DataContext as CAlerter).Person;
                        connection = (DataContext as CAlerter).Connection;
                    }
                    else if (DataContext is CContactExt)
                    {
                        ok = true;
                        data = DataContext as CContactExt;
                        connection = (DataContext as CContactExt).Connection;
                    }

                    if (ok)
                    {
                        AlerterPanelRoot.Children.Clear();
                        // Mode matching is case-insensitive, and a blank or unrecognised mode
                        // falls into the XML branch because default shares its case. For example,
                        // "URL" becomes "url" and shows a web page, while "Html" renders the XML
                        // template.
                        switch (string.IsNullOrWhiteSpace(ViewModel.AlerterMode) ? string.Empty : ViewModel.AlerterMode.ToLower())
                        {
                            case "xml":
                            default:

                                // Blank template content leaves the panel empty after the Clear
                                // above.
                                string content = ViewModel.GetContent(data, connection);
                                if (!string.IsNullOrWhiteSpace(content))
                                {
                                    buildAlerterXml(content, data, connection);
                                }
                                break;
                            case "url":
                                // A blank AlerterUrl likewise leaves the panel empty.
                                string url = ViewModel.AlerterUrl;
                                if (!string.IsNullOrWhiteSpace(url))
                                {
                                    buildAlerterUrl(url, data, connection);
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Replaces tags in lenient mode, so unresolved "[-Tag-]" placeholders are stripped rather
        /// than emptying the URL. The result is then escaped, so spaces in substituted values
        /// become %20, and a WebBrowser showing it is the panel's only child.
        /// </summary>
        private void buildAlerterUrl(string url, CContactExt person, CGenericConnection connection)
        {
            url = replaceTags(url, person, connection);

            var alerterBrowser = new WebBrowser();
            alerterBrowser.Source = new Uri(Uri.EscapeUriString(url));

            AlerterPanelRoot.Children.Add(alerterBrowser);
        }

        /// <summary>
        /// Parses the template and turns each recognised element into a control positioned by its
        /// x/y attributes. The VIP background is applied afterwards, and every foreground colour is
        /// then blended against the final background. An element that produces a control must have
        /// x and y attributes; without them the parse throws and the rest of the template is not
        /// built.
        /// </summary>
        private void buildAlerterXml(string content, CContactExt person, CGenericConnection connection)
        {
            // Traces which person and connection state the template is built for; either part is
            // logged as empty when it is missing.
            TWS_Logger.CLogger.Info("PersonGuid=" + (person == null ? "" : person.PersonGuid) + " / ConnectionState=" + (connection == null ? "" : connection.m_currentState.ToString()));
            XDocument xml = XDocument.Parse(content);
            bool isVip = false;
            var vip = xml.Root.Attribute("vip");
            if (vip != null)
            {
                // The VIP background applies only when the template opts in and the person is
                // flagged VIP. A missing person never counts as VIP.
                isVip = vip.Value.ToLower() == "true" && person != null && person.IsVip;
            }
            // Descendants walks every nested element in document order, not just the root's
            // children. Elements with any other name produce no control.
            foreach (XElement item in xml.Root.Descendants())
            {
                string elementName = item.Name.ToString().ToLower();
                FrameworkElement element = null;
                // Only the exact value "1" turns on bold or emptyIfNoMatch; "true" or "yes" leave
                // them off.
                var bold = item.Attributes().Where(a => a.Name == "bold").Select(a => a.Value).FirstOrDefault() == "1";
                var emptyIfNoMatch = item.Attributes().Where(a => a.Name == "emptyIfNoMatch").Select(a => a.Value).FirstOrDefault() == "1";
                switch (elementName)
                {
                    case "color":
                        // A later color element overrides both the background and the remembered
                        // name.
                        _currentColorNameChoosen = (item.Attributes().Where(u => u.Name == "name").Select(u => u.Value).FirstOrDefault());
                        var color = (item.Attributes().Where(u => u.Name == "color").Select(u => u.Value).FirstOrDefault()).ToColor();
                        AlerterPanelRoot.Background = new SolidColorBrush(color);
                        break;
                    case "text":
                        // With emptyIfNoMatch the whole text becomes empty as soon as any tag in
                        // it has no value.
                        string text = replaceTags(item.Value, person, connection, emptyIfNoMatch);

                        element = new TextBlock();
                        (element as TextBlock).TextTrimming = TextTrimming.WordEllipsis;
                        (element as TextBlock).Text = text;
                        (element as TextBlock).FontSize = 12;
                        // && binds tighter than ||, so this reads (text is exactly the VIP tag and
                        // it resolved to something) or the bold flag is set.
                        if ((item.Value).ToLower() == "[-[vip]-]" && !string.IsNullOrEmpty(text) || bold)
                            (element as TextBlock).FontWeight = FontWeights.Bold;
                        else
                            (element as TextBlock).FontWeight = FontWeights.Normal;

                        element.HorizontalAlignment = HorizontalAlignment.Left;
                        break;
                    case "image":
                        // Strict mode is always used here: a URL with any unfilled tag becomes
                        // empty and no image is created. Sources that are blank or not well-formed
                        // are skipped.
                        string imageUrl = replaceTags(item.Value, person, connection, true);
                        if (!string.IsNullOrWhiteSpace(imageUrl) && Uri.IsWellFormedUriString(imageUrl, UriKind.RelativeOrAbsolute))
                        {
                            element = new Image();
                            (element as Image).Source = new BitmapImage(new Uri(imageUrl));
                            element.HorizontalAlignment = HorizontalAlignment.Left;
                        }
                        break;
                    case "button":
                        // The url, exe and tws attributes are percent-decoded before tag
                        // replacement, so templates can store them encoded.
                        var url = item.Attributes().Where(a => a.Name == "url").Select(a => a.Value).FirstOrDefault();
                        var app = item.Attributes().Where(a => a.Name == "exe").Select(a => a.Value).FirstOrDefault();
                        var win = item.Attributes().Where(a => a.Name == "tws").Select(a => a.Value).FirstOrDefault();
                        var targetWindowTitle = item.Attributes().Where(a => a.Name == "title").Select(a => a.Value).FirstOrDefault();
                        url = url == null ? null : Uri.UnescapeDataString(url);
                        app = app == null ? null : Uri.UnescapeDataString(app);
                        win = win == null ? null : Uri.UnescapeDataString(win);

                        TWS_Logger.CLogger.Info("before replace URL=" + (url ?? win));
                        url = replaceTags(url, person, connection, true);
                        // The try/finally guarantees the quoting mode covers only the exe value
                        // and is switched off again afterwards.
                        _commandLineValues = true;
                        try
                        {
                            app = replaceTags(app, person, connection, true);
                        }
                        finally
                        {
                            _commandLineValues = false;
                        }
                        win = replaceTags(win, person, connection, true);
                        targetWindowTitle = replaceTags(targetWindowTitle, person, connection, true);
                        TWS_Logger.CLogger.Info("after replace URL=" + (url ?? win) + " / IsWellFormed=" + Uri.IsWellFormedUriString(url ?? win, UriKind.Absolute));

                        string linkText = replaceTags(item.Value, person, connection, emptyIfNoMatch);

                        // Priority is exe, then tws, then url. The tag becomes "exe|<command>" or
                        // "tws|<win>|<personGuid>|<connectionId>|<title>". Substituted exe values
                        // have '|' removed by commandLineArgument, so they cannot add fields to
                        // the tag.
                        string cmdOrTag = null;
                        if (!string.IsNullOrWhiteSpace(app))
                        {
                            cmdOrTag = string.Format("exe|{0}", app);
                        }
                        else if (!string.IsNullOrWhiteSpace(win))
                        {
                            // string.Format renders null arguments as empty, so a missing person
                            // or connection leaves an empty field, e.g. "tws|W|g||" with no
                            // connection and no title.
                            cmdOrTag = string.Format("tws|{0}|{1}|{2}|{3}", win, person?.PersonGuid, connection?.m_connectionId, targetWindowTitle);
                        }
                        else if (!string.IsNullOrWhiteSpace(url))
                        {
                            // The url is only checked when no exe or tws target exists; otherwise
                            // it is kept unchanged and still used for NavigateUri. mailto links
                            // and well-formed URIs pass as they are. Anything else is either
                            // re-encoded under the EncodeURLAlerter preference or dropped.
                            if (!url.ToLower().StartsWith("mailto:") && !Uri.IsWellFormedUriString(url, UriKind.RelativeOrAbsolute))
                            {
                                if (CPreferencesManager.GetParameter<bool>("EncodeURLAlerter"))
                                {
                                    // For example, "a b#c" is escaped to "a%20b#c" and then
                                    // UrlEncode turns it into "a%20b%23c". If the result is still
                                    // not well-formed, the url is dropped.
                                    url = UrlEncode(Uri.EscapeUriString(url));
                                    url = Uri.IsWellFormedUriString(url, UriKind.RelativeOrAbsolute) ? url : null;
                                }
                                else
                                {
                                    url = null;
                                }
                            }
                        }
                        // A button is created only when at least one target survives. The url, if
                        // any, opens through NavigateUri in a new window ("_blank"), while exe and
                        // tws targets run through alerterButton_Click.
                        if (!string.IsNullOrWhiteSpace(url) || !string.IsNullOrWhiteSpace(app) || !string.IsNullOrWhiteSpace(win))
                        {
                            element = new HyperlinkButton();
                            (element as HyperlinkButton).Content = linkText;
                            (element as HyperlinkButton).Tag = cmdOrTag;
                            (element as HyperlinkButton).NavigateUri = url != null ? new Uri(url) : null;
                            (element as HyperlinkButton).Click += alerterButton_Click;
                            (element as HyperlinkButton).FontSize = 12;
                            (element as HyperlinkButton).FontWeight = bold ? FontWeights.Bold : FontWeights.Normal;
                            (element as HyperlinkButton).TargetName = "_blank";
                            (element as HyperlinkButton).Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 122, 204));
                            (element as HyperlinkButton).Padding = new Thickness(0);
                            element.HorizontalAlignment = HorizontalAlignment.Left;
                        }
                        break;
                    case "list":
                        // The list URL is decoded and tag-replaced in lenient mode, so unresolved
                        // placeholders are stripped instead of blanking the URL.
                        var listUrl = item.Attributes().Where(a => a.Name == "url").Select(a => a.Value).FirstOrDefault();
                        listUrl = listUrl == null ? null : Uri.UnescapeDataString(listUrl);
                        listUrl = replaceTags(listUrl, person, connection);
                        if (!string.IsNullOrWhiteSpace(listUrl))
                        {
                            // Horizontal scrolling is disabled so the list is constrained to its
                            // width and the items' WordEllipsis trimming takes effect. The size
                            // attribute, defaulting to 12, sets the item font size.
                            element = new ScrollViewer();
                            var itemsControl = new ItemsControl();

                            // runList returns before its items arrive, so the list appears empty
                            // and fills in once the web call completes.
                            runList(itemsControl, listUrl, item.Attribute("size") != null ? double.Parse(item.Attribute("size").Value) : 12, bold);

                            (element as ScrollViewer).VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                            (element as ScrollViewer).HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
                            (element as ScrollViewer).Content = itemsControl;
                            (element as ScrollViewer).HorizontalAlignment = HorizontalAlignment.Stretch;

                        }
                        break;
                }

                if (element != null)
                {
                    element.VerticalAlignment = VerticalAlignment.Top;
                    // size applies to Controls (buttons, scroll viewers) and to TextBlocks. An
                    // Image is neither, so its size attribute is ignored.
                    if (item.Attribute("size") != null && element is Control)
                        (element as Control).FontSize = double.Parse(item.Attribute("size").Value);
                    if (item.Attribute("size") != null && element is TextBlock)
                        (element as TextBlock).FontSize = double.Parse(item.Attribute("size").Value);

                    // double.Parse uses the current culture, so decimal values in x, y, width,
                    // height and size must use that culture's separator.
                    double x = double.Parse(item.Attribute("x").Value);
                    double y = double.Parse(item.Attribute("y").Value);
                    // The x/y values become a top-left offset through the margin rather than a
                    // layout slot.
                    element.Margin = new Thickness(x, y, 0, 0);
                    if (item.Attribute("width") != null)
                        element.Width = double.Parse(item.Attribute("width").Value);
                    if (item.Attribute("height") != null)
                        element.Height = double.Parse(item.Attribute("height").Value);
                    AlerterPanelRoot.Children.Add(element);
                }
            }

            //important , on calcul et on met à jour la couleur des texte en fonction de celle du fond...
            if (isVip)
            {
                // Applied after all elements, so the VIP colour replaces any background set by a
                // color element. An empty preference falls back to red.
                string vipColor = ViewModelLocator.Preferences.VipParameter.Color;
                this.AlerterPanelRoot.Background = string.IsNullOrEmpty(vipColor) ? new SolidColorBrush(Colors.Red) : CUtils.GetColorFromString(vipColor);
            }

            // Reflection reaches the Foreground of any child type. Children without that property,
            // such as images, or with a non-solid brush are left alone.
            foreach (var item in AlerterPanelRoot.Children)
            {
                var fg = item.GetType().GetProperty("Foreground");
                if (fg != null)
                {
                    object fgo = fg.GetValue(item, null);
                    if (fgo is SolidColorBrush)
                    {
                        SolidColorBrush color = fgo as SolidColorBrush;
                        // Each foreground is recomputed from its own colour and the panel's final
                        // background colour.
                        color = BlendingExtension.Blending(color.Color, (AlerterPanelRoot.Background as SolidColorBrush).Color);
                        fg.SetValue(item, color, null);
                    }
                }
            }
        }


        /// <summary>
        /// Returns an empty string for null or empty input. Otherwise it copies the value,
        /// replacing each reserved character with '%' plus its two-digit uppercase hex code, e.g.
        /// "a@b" becomes "a%40b".
        /// </summary>
        public string UrlEncode(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            StringBuilder stringBuilder = new StringBuilder();

            foreach (char character in value)
            {
                if (this.reservedCharacters.IndexOf(character) == -1)
                    stringBuilder.Append(character);
                else
                    stringBuilder.AppendFormat("%{0:X2}", (int)character);
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Posts the view model contact's fields as a form to the list URL on a background task. On
        /// success it parses the JSON and adds one TextBlock per autocomplete string. The contact
        /// used is ViewModel.Contact, not the person the template was built for.
        /// </summary>
        private async void runList(ItemsControl itemsControl, string url, double itemSize = 12, bool isBold = false)
        {
            // The contact is read here, on the caller's thread, because the ViewModel dependency
            // property cannot be read from the background task.
            var contact = ViewModel.Contact;
            var webapiResult = await TaskEx.Run(() =>
            {
                // With a null contact every form field is sent as null.
                var fm = new System.Net.Http.FormUrlEncodedContent(new[]{
                    new KeyValuePair<string, string>("publicUserNumber", contact?.Contactable.PublicUserNumber),
                    new KeyValuePair<string, string>("lastname", contact?.Lastname), 
                    new KeyValuePair<string, string>("firstname", contact?.Firstname),
                    new KeyValuePair<string, string>("company", contact?.Company), 
                    new KeyValuePair<string, string>("userGuid", contact?.Contactable.Guid),
                    new KeyValuePair<string, string>("personGuid", contact?.Contactable.PersonGuid)
                });
                return TWS_Database.CDatabase.Instance.DB.GetPostResult(url, fm);
            });

            // A null or unsuccessful result leaves the list empty without logging anything.
            if (webapiResult != null && webapiResult.Success)
            {
                JSONAutocompleteResult jsonResult = JObject.Parse(webapiResult.Json).ToObject<JSONAutocompleteResult>();
                if (jsonResult != null && jsonResult.Results != null && jsonResult.Results.Length > 0)
                {
                    // Dispatch item creation to the UI thread
                    itemsControl.Dispatcher.BeginInvoke(() =>
                    {
                        // Only the first result's Autocomplete entries are shown; each string
                        // becomes one trimmed TextBlock with the requested size and weight.
                        foreach (string item in jsonResult.Results[0].Autocomplete)
                        {
                            TextBlock itemText = new TextBlock();
                            itemText.Text = item;
                            itemText.FontSize = itemSize;
                            if (isBold)
                                itemText.FontWeight = FontWeights.Bold;
                            else
                                itemText.FontWeight = FontWeights.Normal;


                            itemText.TextTrimming = TextTrimming.WordEllipsis;
                            itemsControl.Items.Add(itemText);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Disables the button before acting, and nothing here re-enables it, so each button fires
        /// once until the next Refresh rebuilds it. A null Tag means a plain URL button, whose
        /// navigation is left to NavigateUri. Exceptions are logged.
        /// </summary>
        private void alerterButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                (sender as HyperlinkButton).IsEnabled = false;
                string cmdOrTag = (sender as HyperlinkButton).Tag as string;
                if (cmdOrTag != null)
                {
                    // Splitting "tws|W|g|c|T" gives five fields. For "exe|x|y" only "x" is passed
                    // on, so a literal '|' in the template's exe value truncates the command.
                    string[] cmdAndTag = cmdOrTag.Split('|');
                    if (cmdAndTag[0] == "exe")
                    {
                        runExe(cmdAndTag[1]);
                    }
                    else if (cmdAndTag[0] == "tws")
                    {
                        // Fields 1 to 4 are the window, person guid, connection id and title, in
                        // the order buildAlerterXml wrote them.
                        MyBrowser.Open(cmdAndTag[1], cmdAndTag[2], cmdAndTag[3], cmdAndTag[4]);
                    }
                }
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Launches a command only on Windows, with elevated permissions and COM automation
        /// available; in every other case it does nothing and logs nothing.
        /// </summary>
        private static void runExe(string exe)
        {
            if (exe != null)
            {
                if (CSettings.PlatformOS == EPlatformOS.Windows && Application.Current.HasElevatedPermissions)
                {
                    if (AutomationFactory.IsAvailable)
                    {
                        string workingDirectory = null;
                        // "dir,command" splits at commas: the first part is the working directory
                        // and the second is the command. For "C:\Tools,app.exe /x" the directory
                        // is "C:\Tools" and app.exe /x runs, while a third comma-separated part is
                        // dropped. Substituted values have commas stripped, so they cannot move
                        // this split.
                        if (exe.Contains(','))
                        {
                            workingDirectory = exe.Split(',')[0];
                            exe = exe.Split(',')[1];
                        }
                        CLogger.Info("Launching EXE : " + exe + " / " + workingDirectory);
                        // The shell object is released when the using block ends.
                        dynamic shell = AutomationFactory.CreateObject("WScript.Shell");
                        using (shell)
                        {
                            if (!string.IsNullOrEmpty(workingDirectory))
                                shell.CurrentDirectory = workingDirectory;
                            shell.Run(exe);
                        }
                    }
                }
            }
        }

        #endregion

        #region Replace tags

        /// <summary>
        /// Person tags are filled only when a person is present, connection tags only when the
        /// connection has at least one user, and ServerName and DivertedBy always. Leftover
        /// placeholders are then emptied out (strict mode) or stripped (lenient mode), and the
        /// result is trimmed. Null text stays null. On an exception the text is returned as it
        /// stood at that point, with leftovers not yet stripped.
        /// </summary>
        private string replaceTags(string text, CContactExt person, CGenericConnection connection, bool returnEmptyIfNotAllReplaced = false)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(text) && person != null)
                {
                    text = CUtils.ReplaceValidXmlCharacters(text);
                    // In strict mode, replaceTag empties the whole text as soon as one present tag
                    // has a blank value, and every later call then skips the blank text. So
                    // "[-Firstname-] [-Lastname-]" with no first name becomes "". Detection is
                    // case-sensitive, so "[-firstname-]" is not filled and is stripped at the end.
                    text = replaceTag(text, "Firstname", person.Firstname, returnEmptyIfNotAllReplaced);
                    text = replaceTag(text, "Lastname", person.Lastname, returnEmptyIfNotAllReplaced);
                    text = replaceTag(text, "CompanyName", person.Company, returnEmptyIfNotAllReplaced);
                    text = replaceTag(text, "Company", person.Company, returnEmptyIfNotAllReplaced);
                    text = replaceTag(text, "Picture", person.Picture, returnEmptyIfNotAllReplaced);

                    // Without a preceding color element, [-ColorName-] stays and is stripped
                    // later, or empties the text in strict mode.
                    if (!string.IsNullOrWhiteSpace(_currentColorNameChoosen))
                    {
                        text = replaceTag(text, "ColorName", _currentColorNameChoosen, returnEmptyIfNotAllReplaced);
                    }

                    var lName = CUtils.DisplayContactName(person.Lastname, person.Firstname, "", "", false, false);

                    text = replaceTag(text, "DisplayName", lName, returnEmptyIfNotAllReplaced);

                    // Each phone tag takes the first phone whose key starts with the prefix.
                    // ProfessionalPhone, GsmPhone and PersonalPhone are aliases for work, mobile
                    // and home.
                    if (person.Phones != null && person.Phones.Count > 0)
                    {
                        text = replaceTag(text, "AssistantPhone", person.Phones.Where(p => p.Key != null && p.Key.StartsWith("assistant")).Select(p => p.Value).FirstOrDefault(), returnEmptyIfNotAllReplaced);
                        text = replaceTag(text, "StandardPhone", person.Phones.Where(p => p.Key != null && p.Key.StartsWith("standard")).Select(p => p.Value).FirstOrDefault(), returnEmptyIfNotAllReplaced);
                        text = replaceTag(text, "WorkPhone", person.Phones.Where(p => p.Key != null && p.Key.StartsWith("work")).Select(p => p.Value).FirstOrDefault(), returnEmptyIfNotAllReplaced);
                        text = replaceTag(text, "MobilePhone", person.Phones.Where(p => p.Key != null && p.Key.StartsWith("mobile")).Select(p => p.Value).FirstOrDefault(), returnEmptyIfNotAllReplaced);
                        text = replaceTag(text, "HomePhone", person.Phones.Where(p => p.Key != null && p.Key.StartsWith("home")).Select(p => p.Value).FirstOrDefault(), returnEmptyIfNotAllReplaced);
                        text = replaceTag(text, "ProfessionalPhone", person.Phones.Where(p => p.Key != null && p.Key.StartsWith("work")).Select(p => p.Value).FirstOrDefault(), returnEmptyIfNotAllReplaced);
                        text = replaceTag(text, "GsmPhone", person.Phones.Where(p => p.Key != null && p.Key.StartsWith("mobile")).Select(p => p.Value).FirstOrDefault(), returnEmptyIfNotAllReplaced);
                        text = replaceTag(text, "PersonalPhone", person.Phones.Where(p => p.Key != null && p.Key.StartsWith("home")).Select(p => p.Value).FirstOrDefault(), returnEmptyIfNotAllReplaced);
                    }

                    if (person.Emails != null)
                    {
                        for (int i = 0; i < person.Emails.Count; i++)
                        {
                            // Email tags count from zero and Mail tags from one, so with two
                            // addresses Email0 and Mail1 hold the first and Email1 and Mail2 the
                            // second.
                            text = replaceTag(text, "Email" + i.ToString(), person.Emails[i].Value, returnEmptyIfNotAllReplaced);
                            text = replaceTag(text, "Mail" + (i + 1).ToString(), person.Emails[i].Value, returnEmptyIfNotAllReplaced);
                        }
                    }

                    if (person.Urls != null && person.Urls.Count > 0)
                    {
                        for (int i = 0; i < person.Urls.Count; i++)
                        {
                            text = replaceTag(text, "Url" + i.ToString(), person.Urls[i].Value, returnEmptyIfNotAllReplaced);
                        }
                        // [-Url-] is an alias for the first URL, the same as [-Url0-].
                        text = replaceTag(text, "Url", person.Urls[0].Value, returnEmptyIfNotAllReplaced);
                    }

                    if (person.Addresses != null)
                    {
                        for (int i = 0; i < person.Addresses.Count; i++)
                        {
                            text = replaceTag(text, "Address" + i.ToString(), person.Addresses[i].Value, returnEmptyIfNotAllReplaced);
                        }
                    }

                    if (person.Customs != null)
                    {
                        for (int i = 0; i < person.Customs.Count; i++)
                        {
                            text = replaceTag(text, "Custom" + i.ToString(), person.Customs[i].Value, returnEmptyIfNotAllReplaced);
                            // A custom field's own label also works as a tag name; a blank label
                            // is skipped by replaceTag.
                            text = replaceTag(text, person.Customs[i].Label, person.Customs[i].Value, returnEmptyIfNotAllReplaced);
                            text = replaceTag(text, "Private" + i.ToString(), person.Customs[i].Value, returnEmptyIfNotAllReplaced);
                        }
                    }

                    text = replaceTag(text, "UserGuid", person.Guid, returnEmptyIfNotAllReplaced);
                    text = replaceTag(text, "PersonGuid", person.PersonGuid, returnEmptyIfNotAllReplaced);
                    // PersonGuid and ContactGuid both read PersonGuid, while UserGuid reads Guid.
                    text = replaceTag(text, "ContactGuid", person.PersonGuid, returnEmptyIfNotAllReplaced);

                    // My* tags come from the user's own contact; only its first device and first
                    // email are used.
                    var my = ViewModelLocator.MyContact;
                    if (my != null)
                    {
                        text = replaceTag(text, "MyFirstname", my.Firstname, returnEmptyIfNotAllReplaced);
                        text = replaceTag(text, "MyLastname", my.Lastname, returnEmptyIfNotAllReplaced);
                        text = replaceTag(text, "MyCompany", my.Company, returnEmptyIfNotAllReplaced);
                        text = replaceTag(text, "MyUserGuid", my.Guid, returnEmptyIfNotAllReplaced);
                        text = replaceTag(text, "MyPersonGuid", my.PersonGuid, returnEmptyIfNotAllReplaced);
                        text = replaceTag(text, "MyTokenGuid", ViewModelLocator.MyToken.Guid, returnEmptyIfNotAllReplaced);
                        if (my.Devices != null && my.Devices.Count > 0 && my.Devices[0] != null)
                        {
                            text = replaceTag(text, "MyDevice", my.Devices[0].Number, returnEmptyIfNotAllReplaced);
                        }
                        if (my.Phones != null)
                        {
                            // MyGsmPhone takes the first phone of type Mural and is left unfilled
                            // when there is none.
                            string mural = my.Phones.Where(p => p.Type == EContactInfoType.Mural).Select(p => p.Value).FirstOrDefault();
                            if (mural != null)
                            {
                                text = replaceTag(text, "MyGsmPhone", mural, returnEmptyIfNotAllReplaced);
                            }
                        }
                        if (my.Emails != null && my.Emails.Count > 0 && my.Emails[0] != null)
                        {
                            text = replaceTag(text, "MyEmail", my.Emails[0].Value, returnEmptyIfNotAllReplaced);
                        }
                        if (my.Customs != null)
                        {
                            for (int i = 0; i < my.Customs.Count; i++)
                            {
                                text = replaceTag(text, "MyCustom" + i.ToString(), my.Customs[i].Value, returnEmptyIfNotAllReplaced);
                                text = replaceTag(text, my.Customs[i].Label, my.Customs[i].Value, returnEmptyIfNotAllReplaced);
                                text = replaceTag(text, "MyPrivate" + i.ToString(), my.Customs[i].Value, returnEmptyIfNotAllReplaced);
                            }
                        }
                        if (my.UserInfos != null)
                        {
                            text = replaceTag(text, "MyUsername", my.UserInfos.Username, returnEmptyIfNotAllReplaced);
                            text = replaceTag(text, "MyCulture", my.UserInfos.Culture, returnEmptyIfNotAllReplaced);
                        }
                        if(my.DirectoryInfos != null)
                        {
                            text = replaceTag(text, "MyExternalKey", my.DirectoryInfos.ExternalKey, returnEmptyIfNotAllReplaced);
                        }
                    }
                }
                // Connection tags are filled even when the person is null. PhoneNumber comes from
                // the first user on the connection.
                if (!string.IsNullOrWhiteSpace(text) && connection != null && connection.m_Users != null && connection.m_Users.Length > 0)
                {
                    text = replaceTag(text, "PhoneNumber", connection.m_Users[0].m_publicUserNumber, returnEmptyIfNotAllReplaced);
                    // The forwarded user takes precedence over the last redirected user. The
                    // display name falls back to that user's number when it is blank.
                    var c2 = connection.genericForwardedUser ?? connection.genericLastRedirectedUser;
                    if (c2 != null)
                    {
                        var c2Display = CUtils.DisplayContactName(c2.Lastname, c2.Firstname, "", "", false, false);
                        if (string.IsNullOrWhiteSpace(c2Display))
                        {
                            c2Display = c2.m_publicUserNumber;
                        }
                        text = replaceTag(text, "Contact2DisplayName", c2Display, returnEmptyIfNotAllReplaced);
                        text = replaceTag(text, "Contact2PhoneNumber", c2.m_publicUserNumber, returnEmptyIfNotAllReplaced);
                    }
                }

                text = replaceTag(text, "ServerName", CSettings.Instance.Servername, returnEmptyIfNotAllReplaced);

                if (!string.IsNullOrWhiteSpace(text))
                {
                    // [DivertedBy] uses single brackets, so it is replaced with the localized
                    // label and is not subject to the leftover-tag rules below.
                    text = text.Replace("[DivertedBy]", TWS_Localizing.Languages.Language.DivertBy);
                }

                // Strict mode empties the whole text if any "[-" and "-]" remain anywhere in it.
                if (text != null && returnEmptyIfNotAllReplaced && text.Contains("[-") && text.Contains("-]"))
                {
                    text = string.Empty;
                }
                else
                {
                    // Removes "[-X-]" where X has no whitespace, together with any parentheses
                    // around it. For example, "Tel ([-WorkPhone-])" with no phones becomes "Tel ",
                    // then "Tel" after trimming. A placeholder containing a space is not removed.
                    text = text != null ? Regex.Replace(text, @"\(?" + Regex.Escape("[-") + "[^\\s]+" + Regex.Escape("-]") + @"\)?", string.Empty) : null;
                }

                if (text != null)
                {
                    text = text.Trim();
                }
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
            }
            return text;
        }

        /// <summary>
        /// Acts only when the text contains "[-tag-]" with exactly matching case; the replacement
        /// itself ignores case. In strict mode a blank value empties the whole text. Otherwise the
        /// value is trimmed, treated as empty when null, and substituted for every occurrence.
        /// Exceptions are logged and the text is returned as it stood.
        /// </summary>
        private string replaceTag(string text, string tag, string value, bool returnEmptyIfNotReplaced = false)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(text) && !string.IsNullOrWhiteSpace(tag) && text.Contains("[-" + tag + "-]"))
                {
                    if (returnEmptyIfNotReplaced && string.IsNullOrWhiteSpace(value))
                    {
                        return string.Empty;
                    }
                    string pattern = Regex.Escape("[-" + tag + "-]");
                    if (value == null)
                    {
                        value = string.Empty;
                    }
                    value = value.Trim();
                    if (_commandLineValues)
                    {
                        string command = text;
                        string argumentValue = value;
                        // Each match is passed its index in the original command so
                        // commandLineArgument can tell whether it sits inside quotes.
                        text = Regex.Replace(command, pattern, m => commandLineArgument(command, m.Index, argumentValue), RegexOptions.IgnoreCase);
                    }
                    else
                    {
                        text = Regex.Replace(text, pattern, value, RegexOptions.IgnoreCase);
                    }
                    // After filling PhoneNumber, "(*)" is removed when the number was "*", and
                    // "()" when it was empty. So "Call ([-PhoneNumber-])" with no number becomes
                    // "Call ", which is trimmed later.
                    if (tag == "PhoneNumber")
                    {
                        if (value == "*" && text != null && text.Contains("(*)"))
                        {
                            text = text.Replace("(*)", "");
                        }
                        else if (value.Trim() == string.Empty && text != null && text.Contains("()"))
                        {
                            text = text.Replace("()", "");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
            }
            return text;
        }

        /// <summary>
        /// Builds the text that replaces one tag match in an exe command, from the tag's value and
        /// where the match sits.
        /// </summary>
        private static string commandLineArgument(string command, int index, string value)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in value)
            {
                // Quotes, commas, percent signs, pipes and control characters are dropped, so none
                // of these can come from a substituted value.
                if (c != '"' && c != ',' && c != '%' && c != '|' && !char.IsControl(c))
                    sb.Append(c);
            }
            // Trailing backslashes are trimmed because a backslash directly before an added
            // closing quote would escape that quote under Windows command-line parsing.
            string argument = sb.ToString().TrimEnd('\\');
            // An odd number of '"' before the match means it already sits inside a quoted
            // argument.
            bool insideQuotes = command.Substring(0, index).Count(c => c == '"') % 2 == 1;
            // Values with spaces, tabs or shell metacharacters are wrapped in quotes unless they
            // are already inside quotes. For example, "De la Cruz" in `app [-Lastname-]` becomes
            // `app "De la Cruz"`, but in `app "[-Lastname-]"` it is inserted as it is.
            if (!insideQuotes && argument.IndexOfAny(" \t&<>^()".ToCharArray()) >= 0)
            {
                return "\"" + argument + "\"";
            }
            return argument;
        }
        #endregion
    }
}
