/*
 * A TextBox-based search field that can also place calls from typed text or from clipboard text
 * offered as a prompt. canMakeCall decides whether the current text or clipboard target is
 * callable, and getNumberToCall turns it into the value passed to CallCommand; Enter or a
 * search-button click then calls and clear() resets everything. When nothing is callable, the
 * search button instead toggles AdvancedSearchActivated and selectActionSearchButton restyles it.
 * The ConnectionType value, kept in action, lets updateButtonCti show a divert or transfer button
 * carrying a CTIParameters payload. Most handlers rely on the template parts fetched in
 * OnApplyTemplate, and on Windows an embedded WebBrowser page reports drops and hover back through
 * ScriptNotify.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Text.RegularExpressions;

using TWS_Constants;
using TWS_Localizing;
using TWS_Localizing.Languages;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Models;
using ZenvoTec.Utils;
using ZenvoTec.ViewModels;
using TWS_Objects.DataContracts.Web.Names;
using DalvaTro.ToolTip;
using TWS_Database;
using GalaSoft.MvvmLight;
using ZenvoTec.Resources.VisualAssets;
using ZenvoTec.ViewModels.Conversations;
using Telvirex.TWS.GenericClass;
namespace DalvaTro
{
    /// <summary>
    /// OnApplyTemplate looks up each of these parts by name in the template assigned in the
    /// constructor, so a part renamed or removed in the template must be renamed or removed here
    /// too.
    /// </summary>
    [TemplatePart(Name = ContentElement, Type = typeof(ScrollViewer))]
    [TemplatePart(Name = MyClearButton, Type = typeof(Button))]
    [TemplatePart(Name = MyActionCallTransferCall, Type = typeof(Button))]
    [TemplatePart(Name = MyActionCallDivertCall, Type = typeof(Button))]
    [TemplatePart(Name = MyActionCallBis, Type = typeof(Button))]
    [TemplatePart(Name = "MyAdvancedSearchButton", Type = typeof(Button))]    
    [TemplatePart(Name = "MySearchButton", Type = typeof(Button))]        
    [TemplatePart(Name = "DrNDpBrowser", Type = typeof(WebBrowser))]    
    public class MySearchBar : TextBox
    {
        #region // -- Constantes -- //
        //
        // TemplatePartAttribute nom de la variable
        private const string ContentElement = "ContentElement";
        /// <summary>
        /// These names are used both by the TemplatePart attributes and by the GetTemplateChild
        /// calls, which keeps the two in step.
        /// </summary>
        private const string MyClearButton = "MyClearButton";
        private const string MyActionCallTransferCall = "MyActionCallTransferCall";
        private const string MyActionCallDivertCall = "MyActionCallDivertCall";
        private const string MyActionCallBis = "MyActionCallBis";                
        #endregion

        #region // -- Variables -- //
        private ScrollViewer _contentElement;
        private Button _clearButton;     
        private Button _actionCallTransferCall; // renvoi d'appel   
        private Button _actionCallDivertCall; // déviation d'appel
        private Button _bis; // bouton bis
        private Button _myAdvancedSearchButton;
        private Button _mySearchButton;
        private TextBlock _myPrompt; // numéro automatique collé dans la zone de texte searchbar
        private WebBrowser _drNDpBrowser;   
        /// <summary>
        /// Clipboard-derived call target that is only set while the mouse is over an empty field;
        /// the mouse leaving, a text change and clear() all reset it to empty.
        /// </summary>
        private string textToCall = String.Empty;       
        /// <summary>
        /// One-shot five-second timer started by clear(); while it runs, _isManualClear stays true
        /// and hovering does not offer the clipboard text again.
        /// </summary>
        private DispatcherTimer _timerCleared; 
        private Boolean _isManualClear; // Bool pour savoir si on clear manuellement
        /// <summary>
        /// Copy of ConnectionType; updateButtonCti compares it to "DIVERT" and "TRANSFER", and any
        /// other value, null included, leaves both buttons hidden.
        /// </summary>
        private String action = String.Empty;        
        /// <summary>
        /// These three base pixel sizes fill the [-height-], [-widthImg-] and [-heightImg-]
        /// placeholders of the html page below. That page cancels dragenter and dragover so the
        /// drop event fires, sends dropped text and the ON_MOUSE_ENTER and ON_MOUSE_LEAVE markers
        /// through window.external.notify, and suppresses the context menu.
        /// </summary>
        private Int32 height = 34; //height de la div
        private Int32 widthImg = 18; // image width
        private Int32 heightImg = 20; // image height
        //Html de la zone de drop          
        private String html = "<style>div{height:[-height-]px;background-color: white;border-style: dashed;border-color: lightgray;border-width: 1px;vertical-align: middle;text-align: center;font-size:12px;overflow:hidden;hyphens: auto;table-layout: fixed; }img{margin-top:7px;margin-left:3px;}</style><script language='JavaScript1.2'>function ejs_nodroit(){return(false);}function drop(){window.external.notify(event.dataTransfer.getData('Text'));}function cancelEvent(){window.event.returnValue=false;}function onMouseOver() { window.external.notify('ON_MOUSE_ENTER'); }function onMouseOut() { window.external.notify('ON_MOUSE_LEAVE'); }document.oncontextmenu = ejs_nodroit;</script><html><body style='overflow:hidden;margin:0px 0px 0px 0px' bgcolor='white'><div ondragenter='cancelEvent()' ondragover='cancelEvent()' ondrop='drop()' onmouseover='onMouseOver();' onmouseout='onMouseOut()'><img width='[-widthImg-]' height='[-heightImg-]' src='data:image/png;base64,iVBORw0KGgoAAAANSUhEUgAAABgAAAAYCAYAAADgdz34AAAAAXNSR0IArs4c6QAAAARnQU1BAACxjwv8YQUAAAAJcEhZcwAADsMAAA7DAcdvqGQAAAM4SURBVEhLpZVfSJpRFMBPS6NSM81gtZSyxhDJGERhEf3Btym0h1ovQTD3FD0MIQjGYi+xPfQ0qAk99NByTHopawix6CWDIsLsD7XKeuiPmNtKrFzmzr3d4WzfZ9l+cL33nHs+zz3nO9+5KRBD3NDQ8LqsrOxhZmZmQSQSETM9LysrKz9GR0f1TOREQH4qKiqeGAyGd83NzdrZ2dnvR0dH3oyMDC+1SMDe3t5PtuQl5RHS0tLypba2VtXX12dzu90v19fXg7h3/8rk1pBn/FfLGCkmk+lTb2/vs46ODofT6XxqNBo/1NXV6WUymZzZ3IrT09NfXq/Xvbi4+H5yctLJ1CBQq9UPdnZ2AE9t1ev1lq6urue5ublsO2mUPT095OGYA8y1Ynd392B7e9tTX19v/vPnJycn4PP56Po2yOVywKihqKhIzVQU+pK5wHBhfHycSTdTXV0NNTU1TIrB66C0tJSO/+Uem+9EMBiE/f19JnHDG8HS0tKNKVKpVDA1NQWNjY2QlZWVXIry8vIAPz4mcYPFAeFwGHQ6HaSmpjJtPLwpUigUUF5ennCkp6dTW6VSCfn5+XR9Hd4I/H4/raREnJ2dwfHxMQQCAcAyB+xjbCcGrwPsR7CwsMAkbsRiMXUglUqhs7MTbDYbiEQi6cDAQLfZbH5DbHgdYIuiIxETExN0lkgkdBYKhTA3NyfE9BnsdrskFArJkypTclqXy0Ur7OLigpyW6i0WC50dDgd4PB6IRqOira0t09ramkmwsbHxGRdK3D+gVoz5+XnAUzDpCo1GA5ubmzAzMwNtbW20NAlEJgwODtK5v7//MamqpqYmv2BkZKSbaq9BSq+4uJhJMfB0kJOTA0NDQ9De3s608ZDoyBAIBCHeFKWlpdHmdX2Qptba2krrHi8cZs1Ndnb2aZyD8/PzCFsmhHwjJEV4ZTINNxiBL84BvryPy8vLYSbyQtKE1yygLdNwU1hY+O3vS59SWVn5AruoCStExlSclJSUyMbGxjSrq6ucadZqtWGr1Wpk4t0YHh7+im0iyjXwY3MRm38iSAa8Zgump6ffHh4e6i4vL4XYOuSYvnv4cgPYWV9VVVXZfwML0TkDrtxnvwAAAABJRU5ErkJggg==' /></div></body></html>";
        #endregion

        #region // -- Dependances properties -- //
        
        /// <summary>
        /// Connection mode string; setting it refreshes the divert and transfer buttons through
        /// UpdateConnectionType.
        /// </summary>
        public String ConnectionType
        {
            get { return (String)GetValue(ConnectionTypeProperty); }
            set { SetValue(ConnectionTypeProperty, value); }
        }

        public static readonly DependencyProperty ConnectionTypeProperty =
            DependencyProperty.Register("ConnectionType", typeof(String), typeof(MySearchBar), new PropertyMetadata(null, new PropertyChangedCallback(UpdateConnectionType)));

        /// <summary>
        /// Runs on every change, including to null, copying the new value into action and then
        /// recomputing which call-handling button is visible for the current text.
        /// </summary>
        private static void UpdateConnectionType(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {            
            (d as MySearchBar).action = (String)e.NewValue;           
            (d as MySearchBar).updateButtonCti();
        }

        /// <summary>
        /// Destination used in the divert and transfer payloads when the DataContext is not a
        /// CConversation that has a ConnectionState.
        /// </summary>
        public CGenericConnection GenericConnection
        {
            get { return (CGenericConnection)GetValue(GenericConnectionProperty); }
            set { SetValue(GenericConnectionProperty, value); }
        }

        /// <summary>
        /// Its change callback is empty, so a new value reaches the buttons only on the next
        /// updateButtonCti run, such as the next text change.
        /// </summary>
        public static readonly DependencyProperty GenericConnectionProperty =
            DependencyProperty.RegisterAttached("GenericConnection", typeof(CGenericConnection), typeof(MySearchBar), new PropertyMetadata(null, new PropertyChangedCallback(UpdateGenericConnection)));
        
        private static void UpdateGenericConnection(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Pushed into a CSearchBar DataContext once, on Loaded; later changes to this property are
        /// not forwarded.
        /// </summary>
        public bool IgnoreContactsInLists
        {
            get { return (bool)GetValue(IgnoreContactsInListsProperty); }
            set { SetValue(IgnoreContactsInListsProperty, value); }
        }

        // Using a DependencyProperty as the backing store for IgnoreContactsInLists.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IgnoreContactsInListsProperty =
            DependencyProperty.Register("IgnoreContactsInLists", typeof(bool), typeof(MySearchBar), new PropertyMetadata(false));

        /// <summary>
        /// Read by selectActionSearchButton and flipped by the search button whenever the current
        /// text cannot be called.
        /// </summary>
        public bool AdvancedSearchActivated
        {
            get { return (bool)GetValue(AdvancedSearchActivatedProperty); }
            set { SetValue(AdvancedSearchActivatedProperty, value); }
        }

        // Using a DependencyProperty as the backing store for AdvancedSearchActivated.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty AdvancedSearchActivatedProperty =
            DependencyProperty.Register("AdvancedSearchActivated", typeof(bool), typeof(MySearchBar), new PropertyMetadata(false));

        /// <summary>
        /// When null and advanced search is off, selectActionSearchButton disables the search
        /// button and clears its tooltip.
        /// </summary>
        public CAdvancedSearch AdvancedSearch
        {
            get { return (CAdvancedSearch)GetValue(AdvancedSearchProperty); }
            set { SetValue(AdvancedSearchProperty, value); }
        }

        // Using a DependencyProperty as the backing store for AdvancedSearch.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty AdvancedSearchProperty =
            DependencyProperty.Register("AdvancedSearch", typeof(CAdvancedSearch), typeof(MySearchBar), new PropertyMetadata(null, new PropertyChangedCallback(UpdateDirectories)));

        /// <summary>
        /// The advanced search button only exists after the template is applied; before that,
        /// nothing happens here and OnApplyTemplate assigns the current value instead.
        /// </summary>
        private static void UpdateDirectories(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MySearchBar searchBar = d as MySearchBar;
            if (searchBar._myAdvancedSearchButton != null)
            {
                searchBar._myAdvancedSearchButton.DataContext = e.NewValue as CAdvancedSearch;             
            }            
        }

        /// <summary>
        /// Read only inside OnApplyTemplate, so it must be set before the template is applied for
        /// the drop area to be created.
        /// </summary>
        public Boolean CanDragAndDrop
        {
            get { return (Boolean)GetValue(CanDragAndDropProperty); }
            set { SetValue(CanDragAndDropProperty, value); }
        }

        public static readonly DependencyProperty CanDragAndDropProperty =
            DependencyProperty.Register("CanDragAndDrop", typeof(Boolean), typeof(MySearchBar), new PropertyMetadata(false));

        /// <summary>
        /// Executed with the string from getNumberToCall; while it is null, canMakeCall returns
        /// false and the search button stays in search mode.
        /// </summary>
        public ICommand CallCommand
        {
            get { return (ICommand)GetValue(CallCommandProperty); }
            set { SetValue(CallCommandProperty, value); }
        }       

        public static readonly DependencyProperty CallCommandProperty =
            DependencyProperty.Register("CallCommand", typeof(ICommand), typeof(MySearchBar), new PropertyMetadata(null));

        /// <summary>
        /// Copied onto the divert button in OnApplyTemplate; a value set later is not copied again.
        /// </summary>
        public ICommand DivertCallCommand
        {
            get { return (ICommand)GetValue(DivertCallCommandProperty); }
            set { SetValue(DivertCallCommandProperty, value); }
        }

        public static readonly DependencyProperty DivertCallCommandProperty =
            DependencyProperty.Register("DivertCallCommand", typeof(ICommand), typeof(MySearchBar), new PropertyMetadata(null));

        /// <summary>
        /// Copied onto the transfer button in OnApplyTemplate; a value set later is not copied
        /// again.
        /// </summary>
        public ICommand TransferCallCommand
        {
            get { return (ICommand)GetValue(TransferCallCommandProperty); }
            set { SetValue(TransferCallCommandProperty, value); }
        }

        public static readonly DependencyProperty TransferCallCommandProperty =
            DependencyProperty.Register("TransferCallCommand", typeof(ICommand), typeof(MySearchBar), new PropertyMetadata(null));

        /// <summary>
        /// Assigned to the Bis button only if it is non-null when the template is applied.
        /// </summary>
        public ICommand BisCommand
        {
            get { return (ICommand)GetValue(BisCommandProperty); }
            set { SetValue(BisCommandProperty, value); }
        }

        public static readonly DependencyProperty BisCommandProperty =
            DependencyProperty.Register("BisCommand", typeof(ICommand), typeof(MySearchBar), new PropertyMetadata(null));

        /// <summary>
        /// A non-blank value makes the Bis button visible when the mouse enters an empty field, and
        /// it is read again for the Bis tooltip on every hover.
        /// </summary>
        public String BisCommandParameter
        {
            get { return (String)GetValue(BisCommandParameterProperty); }
            set { SetValue(BisCommandParameterProperty, value); }
        }

        public static readonly DependencyProperty BisCommandParameterProperty =
            DependencyProperty.Register("BisCommandParameter", typeof(String), typeof(MySearchBar), new PropertyMetadata(null, new PropertyChangedCallback(OnBisCommandParameterProperty)));

        /// <summary>
        /// The value reaches the button only through this callback and only once the button exists,
        /// so a value set before the template is applied does not become its CommandParameter.
        /// </summary>
        private static void OnBisCommandParameterProperty(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MySearchBar sb = (MySearchBar)d;
            if (sb._bis != null)
            {
                // Make sure we are on the Main UI thread using Deployment.Current.Dispatcher.BeginInvoke
                Deployment.Current.Dispatcher.BeginInvoke(delegate
                {
                    sb._bis.CommandParameter = e.NewValue;
                });
            }
        }

        #endregion

        #region // -- Constructeur -- //
        
        /// <summary>
        /// The template comes from the application resource "MySearchBoxTemplate"; if that resource
        /// is missing or is not a ControlTemplate, Template becomes null.
        /// </summary>
        public MySearchBar()
        {
            this.Template = Application.Current.Resources["MySearchBoxTemplate"] as ControlTemplate;
            this.DefaultStyleKey = typeof(MySearchBar);           
            //Events
            this.TextChanged += new TextChangedEventHandler(MyTextBox_TextChanged);
            this.MouseEnter += new MouseEventHandler(MyTextBox_MouseEnter);
            this.MouseLeave  += new MouseEventHandler(MyTextBox_MouseLeave);
            this.KeyUp += new KeyEventHandler(MyTextBox_KeyUp);
            this.Loaded += new RoutedEventHandler(MySearchBar_Loaded);

            // The handler is empty, so this subscription has no effect.
            this.LayoutUpdated += new EventHandler(MySearchBar_LayoutUpdated);

            // With Enter not inserting a line break, MyTextBox_KeyUp can treat Enter purely as the
            // call key.
            this.AcceptsReturn = false;           
            //Timer d'attente de clear manuel
            _timerCleared = new DispatcherTimer() { Interval = new TimeSpan(0, 0, 5) };
            // The timer is created once here and reused by every clear() call.
            _timerCleared.Tick += new EventHandler(_timerCleared_Tick);
        }
        
        #endregion
        // -- Methodes -- //

        private void MySearchBar_LayoutUpdated(object sender, EventArgs e)
        {
     
        }
        
        #region // -- Evenements -- //
        /// <summary>
        /// Stops itself so it fires once per clear(), then ends the window in which hovering
        /// ignores the clipboard.
        /// </summary>
        private void _timerCleared_Tick(object sender, EventArgs e)
        {
            _timerCleared.Stop();
            _isManualClear = false;
        }

        /// <summary>
        /// Sets the initial search-button state once the control is loaded; any exception is logged
        /// instead of being thrown.
        /// </summary>
        private void MySearchBar_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (DataContext is CSearchBar)
                {
                    (DataContext as CSearchBar).IgnoreContactsInLists = IgnoreContactsInLists;
                }
                selectActionSearchButton();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Despite their names, clipBoardIsEmpty is true when the typed text is non-blank and
        /// clipBoardTextIsEmpty is true when the clipboard target is non-blank. Typed text counts
        /// as callable if it contains a number, an email address or a SIP address, while the
        /// clipboard target accepts only a number or an email. Either source is enough, but only
        /// while CallCommand is set.
        /// </summary>
        private Boolean canMakeCall()
        {
            Boolean result = false;
            Boolean canDivert = CallCommand != null;
            Boolean clipBoardIsEmpty = !String.IsNullOrWhiteSpace(this.Text);
            Boolean clipBoardTextIsEmpty = !String.IsNullOrWhiteSpace(textToCall);
            // Permet d'appeler à partir du searchbar
            if (canDivert && clipBoardIsEmpty)
            {
                // The second argument of ContainsNumber is passed as given; typed SIP addresses
                // are accepted here but not clipboard ones.
                if (CUtils.ContainsNumber(this.Text, 1) || CUtils.IsValidEmail(this.Text) || CUtils.IsValidSipAddr(this.Text))
                    result = true;
            }

            if (canDivert && clipBoardTextIsEmpty) // Permet d'appeler à partir du clipboard
            {
                if (CUtils.ContainsNumber(textToCall, 1) || CUtils.IsValidEmail(textToCall))
                    result = true;
            }

            return result;
        }

        /// <summary>
        /// Typed text takes priority over the clipboard target. An email or SIP address is returned
        /// as it stands and anything else goes through ExtractNumber. When both sources are blank,
        /// the result is an empty string.
        /// </summary>
        private String getNumberToCall()
        {
            String result = String.Empty;
            if (!String.IsNullOrWhiteSpace(this.Text))
            {
                if (CUtils.IsValidEmail(this.Text))
                {
                    result = this.Text;
                }
                else if (CUtils.IsValidSipAddr(this.Text))
                {
                    result = this.Text;
                }
                else
                {
                    result = CUtils.ExtractNumber(this.Text, false);
                }
            }
            else if(!String.IsNullOrWhiteSpace(textToCall))
            {
                if (CUtils.IsValidEmail(textToCall))
                {
                    result = textToCall;
                }
                else
                {
                    result = CUtils.ExtractNumber(textToCall, false);
                }
            }
            return result;
        }

        /// <summary>
        /// With Enter and a callable value, the call is placed and the field cleared. With an empty
        /// field and text on the clipboard, Delete or Backspace calls clear(), which starts the
        /// five-second window during which hovering does not offer the clipboard again.
        /// </summary>
        private void MyTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter && canMakeCall() == true)
                {
                    String numberToCall = getNumberToCall();
                    CallCommand.Execute(numberToCall);
                    clear();
                }
                else if (String.IsNullOrWhiteSpace(this.Text) && !String.IsNullOrWhiteSpace(Clipboard.GetText()))
                {
                    if (e.Key == Key.Delete || e.Key == Key.Back)
                    {
                        clear();
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Only acts when the field is empty. It reads the clipboard, removes line breaks and
        /// normalises the result through getNumberToCall; since Text is blank at that point, the
        /// result comes from textToCall.
        /// </summary>
        private void MyTextBox_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                if (String.IsNullOrWhiteSpace(this.Text))
                {
                    // on récucpere le texte du clipBoard
                    String clipBoartText = Clipboard.GetText().Trim();
                    // Removes the platform newline sequence, so a clipboard holding "01 23" and
                    // "45" on two lines becomes "01 2345" before extraction.
                    textToCall = clipBoartText.Replace(System.Environment.NewLine, String.Empty);

                    textToCall = getNumberToCall();
                    // A recent manual clear suppresses the prompt even when the clipboard text is
                    // callable.
                    if (canMakeCall() && _isManualClear == false)
                    {
                        // Shows the clipboard target as a prompt: the field takes the non-empty
                        // look, the clear button's tooltip becomes EmptyClipboard, and the search
                        // button becomes the call button.
                        VisualStateManager.GoToState(_clearButton, "Normal", true);
                        VisualStateManager.GoToState(this, "IsNotEmpty", true);
                        (Interaction.GetBehaviors(_clearButton)[0] as ToolTipBehavior).ToolTip = TWS_Localizing.Languages.Language.EmptyClipboard;
                        activeActionCallButton();
                        _myPrompt.Text = textToCall.Trim();
                    }
                    else
                    {
                        // On initialise la variable à vide pour ne pas garder les datas d'un ancien clipboard si il n'est plus valide
                        textToCall = String.Empty;
                        selectActionSearchButton();
                    }
                    // The Bis button appears for any non-blank parameter, whether or not the
                    // clipboard text is callable.
                    if (!String.IsNullOrWhiteSpace(BisCommandParameter))
                    {
                        _bis.Visibility = Visibility.Visible;
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// The clipboard target is dropped on every leave, but the visual reset only happens when
        /// nothing was typed, so typed text keeps its state.
        /// </summary>
        private void MyTextBox_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                textToCall = String.Empty;
                if (String.IsNullOrWhiteSpace(this.Text))
                {
                    selectActionSearchButton();
                    _myPrompt.Text = String.Empty;
                    _bis.Visibility = Visibility.Collapsed;
                    VisualStateManager.GoToState(this, "IsEmpty", true);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Each part is fetched with as and then used directly, so a part missing from the template
        /// throws; the exception is logged and the parts after it stay unset.
        /// </summary>
        public override void OnApplyTemplate()
        {
            try
            {
                base.OnApplyTemplate();
                // Obtient les parties du modèle
                _contentElement = base.GetTemplateChild(ContentElement) as ScrollViewer;
                _clearButton = base.GetTemplateChild(MyClearButton) as Button;
                _clearButton.Click += _clearButton_Click;                 
                _bis = base.GetTemplateChild(MyActionCallBis) as Button;
                // The tooltip is built at hover time, so it always shows the current
                // BisCommandParameter.
                _bis.MouseEnter += (sender, e) =>
                {
                    (Interaction.GetBehaviors(_bis)[0] as ToolTipBehavior).ToolTip = TWS_Localizing.Languages.Language.CallNumber + " : " + BisCommandParameter;
                };

                if(_bis != null && BisCommand != null)
                {
                    _bis.Command = BisCommand;
                }

                _actionCallDivertCall = base.GetTemplateChild(MyActionCallDivertCall) as Button;
                // Clicking divert or transfer also empties the field through clear(); the
                // CommandParameter set by updateButtonCti already holds the number.
                _actionCallDivertCall.Command = DivertCallCommand;
                _actionCallDivertCall.Click += (sender, e) =>
                    {
                        clear();
                    };

                _actionCallTransferCall = base.GetTemplateChild(MyActionCallTransferCall) as Button;
                _actionCallTransferCall.Command = TransferCallCommand;
                _actionCallTransferCall.Click += (sender, e) =>
                    {
                        clear();
                    };
           
                _mySearchButton = base.GetTemplateChild("MySearchButton") as Button;
                _mySearchButton.Click += new RoutedEventHandler(onSearchButtonClick);

                _myAdvancedSearchButton = base.GetTemplateChild("MyAdvancedSearchButton") as Button;
                // This matches UpdateDirectories, which only handles AdvancedSearch values set
                // after this point.
                _myAdvancedSearchButton.DataContext = AdvancedSearch;
               
                _myPrompt = base.GetTemplateChild("MyPrompt") as TextBlock;

                // The drop area is only created on Windows and only when drag-and-drop was enabled
                // before the template was applied.
                if (CSettings.PlatformOS == EPlatformOS.Windows && CanDragAndDrop == true)
                {
                    setWebBrowser();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Puts the search button back into search mode. When advanced search is on, it shows the
        /// IsAdvancedSearch state, the disable tooltip and the advanced search button. When it is
        /// off, the advanced button stays hidden and the tooltip is the enable text, or empty with
        /// the button disabled if AdvancedSearch is null. Only activeActionCallButton sets
        /// IsEnabled back to true.
        /// </summary>
        private void selectActionSearchButton()
        {
            try
            {
                if (_mySearchButton != null)
                {
                    // Each button is expected to carry a ToolTipBehavior as its first behavior; if
                    // it does not, the cast yields null and the exception is logged.
                    ToolTipBehavior tooltipSearchButton = Interaction.GetBehaviors(_mySearchButton)[0] as ToolTipBehavior;
                    _myAdvancedSearchButton.Visibility  = Visibility.Collapsed;
                    if (AdvancedSearchActivated == true)
                    {
                        VisualStateManager.GoToState(_mySearchButton, "IsAdvancedSearch", true);
                        tooltipSearchButton.ToolTip = TWS_Localizing.Languages.Language.DisableAdvancedSearch;
                        _myAdvancedSearchButton.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        if(AdvancedSearch == null)
                        {
                            _mySearchButton.IsEnabled = false;
                            tooltipSearchButton.ToolTip = String.Empty;
                        }
                        else
                        {
                            tooltipSearchButton.ToolTip = TWS_Localizing.Languages.Language.EnableAdvancedSearch;
                        }

                        VisualStateManager.GoToState(_mySearchButton, "IsSearchBase", true);
                    }
                    (Interaction.GetBehaviors(_clearButton)[0] as ToolTipBehavior).ToolTip = TWS_Localizing.Languages.Language.ClearSearch;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Turns the search button into a call button: enabled, in the IsNumber state, with a
        /// tooltip such as CallNumber followed by the trimmed target from getNumberToCall.
        /// </summary>
        private void activeActionCallButton()
        {
            try
            {
                _mySearchButton.IsEnabled = true;
                VisualStateManager.GoToState(_mySearchButton, "IsNumber", true);
                ToolTipBehavior tooltipSearchButton = Interaction.GetBehaviors(_mySearchButton)[0] as ToolTipBehavior;
                String numberToCall = getNumberToCall();
                tooltipSearchButton.ToolTip = TWS_Localizing.Languages.Language.CallNumber + " " + numberToCall.Trim();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// One button with two roles: it calls when canMakeCall is true; otherwise, for example
        /// with text that has no number, email or SIP address, it flips advanced search.
        /// </summary>
        private void onSearchButtonClick(object sender, RoutedEventArgs e)
        {
            try
            {
                if (canMakeCall() == true)
                {
                    // On passe un appel au clic
                    String numberToCall = getNumberToCall();
                    CallCommand.Execute(numberToCall);
                    clear();
                }
                else
                {
                    // On active ou non la recherche avancé au clic                    
                    AdvancedSearchActivated = !AdvancedSearchActivated;
                    selectActionSearchButton();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private void _clearButton_Click(object sender, RoutedEventArgs e)
        {
            clear();
        }

        /// <summary>
        /// Non-empty text replaces any clipboard prompt and hides the Bis button. Empty text goes
        /// through clear(), so erasing the typed text also starts the five-second window that
        /// ignores the clipboard. The divert and transfer buttons are recomputed in both cases.
        /// </summary>
        private void MyTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                VisualStateManager.GoToState(_clearButton, "Normal", true);
                if (!String.IsNullOrEmpty(this.Text))
                {
                    textToCall = String.Empty;
                    _myPrompt.Text = String.Empty;
                    VisualStateManager.GoToState(this, "IsNotEmpty", true);
                    if (canMakeCall() == true)
                    {
                        activeActionCallButton();
                    }
                    else
                    {
                        selectActionSearchButton();
                    }
                    _bis.Visibility = Visibility.Collapsed;
                }
                else
                {
                    // Inside clear(), setting Text to an empty value that is already empty does
                    // not raise TextChanged again, so there is no loop.
                    clear();                  
                }
                updateButtonCti();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Must touch the buttons on the UI thread; from any other thread it posts itself to the
        /// dispatcher and returns. Both buttons are hidden first, so at most one is shown
        /// afterwards.
        /// </summary>
        private void updateButtonCti()
        {
      
            if (Deployment.Current.Dispatcher.CheckAccess())
            {
                try
                {
                    // On a accés à l'ui thread
                    if (_actionCallDivertCall != null)
                    {
                        _actionCallDivertCall.Visibility = Visibility.Collapsed;
                    }
                    if (_actionCallTransferCall != null)
                    {
                        _actionCallTransferCall.Visibility = Visibility.Collapsed;
                    }

                    // The conversation's current connection takes precedence over
                    // GenericConnection as the destination.
                    if (DataContext is CConversation && (DataContext as CConversation).ConnectionState != null)
                    {
                        // Number is the raw field text, not the value from ExtractNumber; for
                        // example, action "DIVERT" with text "0123" accepted by IsNumber shows the
                        // divert button with the tooltip "DivertTo 0123".
                        CTIParameters param = new CTIParameters() { DestinationConnection = (DataContext as CConversation).ConnectionState.CurrentConnection, Number = this.Text };
                        if (CUtils.IsNumber(this.Text) && action == "DIVERT" && _actionCallDivertCall != null)
                        {
                            (Interaction.GetBehaviors(_actionCallDivertCall)[0] as ToolTipBehavior).ToolTip = LangHelper.GetString("DivertTo") + " " + this.Text;
                            _actionCallDivertCall.Visibility = Visibility.Visible;
                            _actionCallDivertCall.CommandParameter = param;
                        }
                        else if (CUtils.IsNumber(this.Text) && action == "TRANSFER" && _actionCallTransferCall != null)
                        {
                            (Interaction.GetBehaviors(_actionCallTransferCall)[0] as ToolTipBehavior).ToolTip = LangHelper.GetString("TransferTo") + " " + this.Text;
                            _actionCallTransferCall.Visibility = Visibility.Visible;
                            _actionCallTransferCall.CommandParameter = param;
                        }
                    }
                    else
                    {
                        // Same choice as above, but the payload targets GenericConnection, which
                        // may be null.
                        CTIParameters param = new CTIParameters() { DestinationConnection = GenericConnection, Number = this.Text };
                        if (CUtils.IsNumber(this.Text) && action == "DIVERT" && _actionCallDivertCall != null)
                        {
                            (Interaction.GetBehaviors(_actionCallDivertCall)[0] as ToolTipBehavior).ToolTip = LangHelper.GetString("DivertTo") + " " + this.Text;
                            _actionCallDivertCall.Visibility = Visibility.Visible;
                            _actionCallDivertCall.CommandParameter = param;
                        }
                        else if (CUtils.IsNumber(this.Text) && action == "TRANSFER" && _actionCallTransferCall != null)
                        {
                            (Interaction.GetBehaviors(_actionCallTransferCall)[0] as ToolTipBehavior).ToolTip = LangHelper.GetString("TransferTo") + " " + this.Text;
                            _actionCallTransferCall.Visibility = Visibility.Visible;
                            _actionCallTransferCall.CommandParameter = param;
                        }
                    }
                   
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
            }
            else
            {                
                Deployment.Current.Dispatcher.BeginInvoke(delegate() 
                {
                    updateButtonCti();
                });
            }
        }

        /// <summary>
        /// Resets the prompt, the text and the clipboard target, returns the visual states and the
        /// search button to search mode, and then opens the five-second window in which hovering
        /// ignores the clipboard. Each call restarts the timer.
        /// </summary>
        private void clear()
        {
            try
            {
                _myPrompt.Text = String.Empty;
                this.Text = String.Empty;
                textToCall = String.Empty;
                VisualStateManager.GoToState(this, "IsEmpty", true);
                VisualStateManager.GoToState(this, "Normal", true);
                VisualStateManager.GoToState(_clearButton, "Normal", true);
                selectActionSearchButton();
                _isManualClear = true;
                _timerCleared.Start();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Registers this control for "ScaleChanged" messages so that the drop page is rebuilt at
        /// the new scale.
        /// </summary>
        private void setWebBrowser()
        {
            _drNDpBrowser = this.GetTemplateChild("DrNDpBrowser") as WebBrowser;
            _drNDpBrowser.Loaded += new RoutedEventHandler(_drNDpBrowser_Loaded);
            _drNDpBrowser.ScriptNotify += _drNDpBrowser_ScriptNotify;
            _drNDpBrowser.Visibility = Visibility.Visible;
            Messenger.Default.Register<NotificationMessage>(this, "ScaleChanged",(message) => onScaleChanged(message));
        }

        private void _drNDpBrowser_Loaded(object sender, RoutedEventArgs e)
        {
            loadWebBrowserContent();
        }

        /// <summary>
        /// Fills the placeholders in a copy, so html keeps them for the next reload. On Windows the
        /// sizes are multiplied by UseScale and truncated, and 2 is taken off the height; with a
        /// scale of 1.5, the height becomes 51 - 2 = 49 and the image 27 by 30. On other platforms
        /// the base sizes are used as they stand.
        /// </summary>
        private void loadWebBrowserContent()
        {
            String tmphtml = html;

            if (CSettings.PlatformOS == EPlatformOS.Windows)
            {
                Int32 hei = (Int32)(height * ViewModelLocator.Preferences.Scale.UseScale) - 2;
                tmphtml = tmphtml.Replace("[-height-]", hei.ToString());
                Int32 wimg = (Int32)(widthImg * ViewModelLocator.Preferences.Scale.UseScale);               
                Int32 himg = (Int32)(heightImg * ViewModelLocator.Preferences.Scale.UseScale);                
                tmphtml = tmphtml.Replace("[-widthImg-]", wimg.ToString());
                tmphtml = tmphtml.Replace("[-heightImg-]", himg.ToString());
            }
            else
            {
                tmphtml = tmphtml.Replace("[-height-]", height.ToString());
                tmphtml = tmphtml.Replace("[-widthImg-]", widthImg.ToString());
                tmphtml = tmphtml.Replace("[-heightImg-]", heightImg.ToString());
            }

            // Navigating replaces the whole page, so every reload also resets the script state.
            _drNDpBrowser.NavigateToString(tmphtml);
        }

        private void onScaleChanged(NotificationMessage message)
        {
            loadWebBrowserContent();
        }

        /// <summary>
        /// The two marker strings sent by the page are checked first; any other non-blank value is
        /// treated as dropped text.
        /// </summary>
        private void _drNDpBrowser_ScriptNotify(object sender, NotifyEventArgs e)
        {
            String resultAsset = e.Value.Trim();
            if (!String.IsNullOrWhiteSpace(resultAsset))
            {
                if (resultAsset == "ON_MOUSE_ENTER")
                {
                    ToolTipBehavior tooltipbeheavior = Interaction.GetBehaviors(this._drNDpBrowser)[0] as ToolTipBehavior;
                    Window w = Window.GetWindow(this);
                    // The tooltip is anchored at the browser's top-left corner in the window
                    // content's coordinates and then moved down by the unscaled height of 34.
                    Point point = this._drNDpBrowser.TransformToVisual(w.Content).Transform(new Point(0, 0));
                    point.Y = point.Y + height;                  
                    tooltipbeheavior.OpenTooltip(point);
                }
                else if (resultAsset == "ON_MOUSE_LEAVE")
                {
                    (Interaction.GetBehaviors(this._drNDpBrowser)[0] as ToolTipBehavior).CloseToolTip();
                }
                else
                {
                    // Keeps only dialable characters: digits, + * # ( ) [ ] . - and space. For
                    // example, "tel 01 23" gives the matches " 01 23", which are joined and
                    // called. Fewer than two matches, or fewer than two digits, means the drop is
                    // treated as search text instead.
                    MatchCollection matches = Regex.Matches(resultAsset, "[0-9\\+\\*\\#\\(\\)\\[\\]\\.\\- ]");
                    // For example, "Room 5" matches the space and "5" but has only one digit, so
                    // it becomes search text.
                    if (matches.Count >= 2 && Regex.Matches(resultAsset, "[0-9]").Count >= 2)
                    {
                        String tmp = String.Empty;
                        foreach (Match match in matches)    //Clean up string if content was not link but plain text
                        {
                            tmp +=  match.Value;
                        }
                        // The joined characters are called directly, without canMakeCall and
                        // without clearing the field.
                        CallCommand.Execute(tmp);
                    }
                    else
                    {
                        // Setting Text raises TextChanged, which then decides between call mode
                        // and search mode for the dropped text.
                        this.Text = resultAsset;
                    }
                }
            }
        }
        #endregion
    }
}
