/*
 * Drives the header of a contacts list: a title, a contact total, and edit, add, public and clear
 * buttons taken from its template. Title, flags and the AddList command are applied once in
 * OnApplyTemplate. FoldUp and TotalContacts also update through their change callbacks and are
 * reapplied on Loaded. Editing is managed purely through visual states. The Edit button saves the
 * title, focuses the edit box and enters Edition. Enter, the validation button, Clear, or losing
 * focus while the pointer is not over Clear return to IsNotFoldUp. The DataContext is kept as the
 * selected list when it is a CContactsListExt.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using ZenvoTec.ViewModels.CallerModels.Contacts;

namespace DalvaTro
{
	/// <summary>
	/// Declares the named parts the template is expected to provide. Each lookup in OnApplyTemplate
	/// uses as, so a missing or mistyped part yields null.
	/// </summary>
	[TemplatePart(Name = "MyTitle", Type = typeof(TextBlock))]
    [TemplatePart(Name = "MyTitleEdition", Type = typeof(TextBox))]
    [TemplatePart(Name = "MyEditValidation", Type = typeof(Button))]
    [TemplatePart(Name = "MyEdit", Type = typeof(Button))]
    [TemplatePart(Name = "MyPublic", Type = typeof(Button))]
    [TemplatePart(Name = "MyAdd", Type = typeof(Button))]
    [TemplatePart(Name = "MyClear", Type = typeof(Button))]
    public class ContactsListHeader : Button
    {
        #region ------------ Declarations ------------

        #region ------------ TemplatePart ------------

        /// <summary>
        /// Names passed to GetTemplateChild. They must match the element names used in the control
        /// template.
        /// </summary>
        private const string MyTitle = "MyTitle";
        private const string MyTotal = "MyTotal";
        private const string MyEdit = "MyEdit";
        private const string MyPublic = "MyPublic";
        private const string MyAdd = "MyAdd";
        private const string MyTitleEdition = "MyTitleEdition";
        private const string MyEditValidation = "MyEditValidation";
        private const string MyClear = "MyClear";

        #endregion

        TextBlock _title;
        TextBlock _total;
        TextBox _titleEdition;
        Button _edit;
        Button _editValidation;
        Button _public;
        Button _add;
        Button _clear;
        
        /// <summary>
        /// True while the pointer is over the Clear button. _titleEdition_LostFocus reads it, so
        /// focus moving to Clear does not end editing, and the Clear click does it instead.
        /// </summary>
        bool _isClearFocus;
        /// <summary>
        /// Title text captured when editing starts, in _edit_Click.
        /// </summary>
        String _lastTitle;

        /// <summary>
        /// Set from DataContext when it is a CContactsListExt. A null or other-typed DataContext
        /// leaves the previous list in place.
        /// </summary>
        private CContactsListExt _selectedList;

        #endregion

        #region ------------ Dependency Properties ------------

        #region IsMyListsHeader

        public bool IsMyListsHeader
        {
            get { return (bool)GetValue(IsMyListsHeaderProperty); }
            set { SetValue(IsMyListsHeaderProperty, value); }
        }

        public static readonly DependencyProperty IsMyListsHeaderProperty =
            DependencyProperty.Register("IsMyListsHeader", typeof(bool), typeof(ContactsListHeader), new PropertyMetadata(false, OnIsMyListsHeader));

        /// <summary>
        /// Empty callback: IsMyListsHeader is read only in OnApplyTemplate, so a later change does
        /// not show or rebind the Add button.
        /// </summary>
        private static void OnIsMyListsHeader(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        #endregion

        #region IsListViewHeader

        public bool IsListViewHeader
        {
            get { return (bool)GetValue(IsListViewHeaderProperty); }
            set { SetValue(IsListViewHeaderProperty, value); }
        }

        public static readonly DependencyProperty IsListViewHeaderProperty =
            DependencyProperty.Register("IsListViewHeader", typeof(bool), typeof(ContactsListHeader), new PropertyMetadata(false, OnIsListViewHeader));

        /// <summary>
        /// Empty callback: IsListViewHeader is read only in OnApplyTemplate, so a later change does
        /// not hide or reveal the Public button.
        /// </summary>
        private static void OnIsListViewHeader(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        #endregion

        #region Title

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(ContactsListHeader), new PropertyMetadata(string.Empty, UpdateTitle));

        /// <summary>
        /// Empty callback: Title reaches the MyTitle text block only in OnApplyTemplate, and only
        /// when non-empty. Later changes are not pushed by this code.
        /// </summary>
        private static void UpdateTitle(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        #endregion

        #region FoldUp
        public bool FoldUp
        {
            get { return (bool)GetValue(FoldUpProperty); }
            set { SetValue(FoldUpProperty, value); }
        }

        public static readonly DependencyProperty FoldUpProperty =
            DependencyProperty.Register("FoldUp", typeof(bool), typeof(ContactsListHeader), new PropertyMetadata(false, UpdateFoldUp));

        /// <summary>
        /// Maps true to the IsFoldUp state and false to IsNotFoldUp through onFoldUp.
        /// </summary>
        private static void UpdateFoldUp(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ContactsListHeader).onFoldUp((bool)e.NewValue);
        }

        #endregion

        #region AddList

        public ICommand AddList
        {
            get { return (ICommand)GetValue(AddListProperty); }
            set { SetValue(AddListProperty, value); }
        }

        public static readonly DependencyProperty AddListProperty =
            DependencyProperty.Register("AddList", typeof(ICommand), typeof(ContactsListHeader), new PropertyMetadata(null, OnAddListProperty));

        /// <summary>
        /// Empty callback: AddList is given to the Add button's Command once in OnApplyTemplate.
        /// Replacing the command afterwards is not forwarded to the button.
        /// </summary>
        private static void OnAddListProperty(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        #endregion

        #region SetPublic

        public ICommand SetPublic
        {
            get { return (ICommand)GetValue(SetPublicProperty); }
            set { SetValue(SetPublicProperty, value); }
        }

        public static readonly DependencyProperty SetPublicProperty =
            DependencyProperty.Register("SetPublic", typeof(ICommand), typeof(ContactsListHeader), new PropertyMetadata(null, OnSetPublicProperty));

        private static void OnSetPublicProperty(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        #endregion

        #region TotalContacts

        public string TotalContacts
        {
            get { return (string)GetValue(TotalContactsProperty); }
            set { SetValue(TotalContactsProperty, value); }
        }

        public static readonly DependencyProperty TotalContactsProperty =
            DependencyProperty.Register("TotalContacts", typeof(string), typeof(ContactsListHeader), new PropertyMetadata(string.Empty, UpdateTotalContacts));

        /// <summary>
        /// Copies the new text to the MyTotal block when the template has been applied. Otherwise
        /// the Loaded handler does it.
        /// </summary>
        private static void UpdateTotalContacts(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ContactsListHeader).displayTotalContacts();
        }

        #endregion

        #endregion

        #region ------------ Constructor ------------

        public ContactsListHeader()
        {
            DataContextChanged += new DependencyPropertyChangedEventHandler(ContactsListHeader_DataContextChanged);
            Loaded += new RoutedEventHandler(ContactsListHeader_Loaded);
        }

        void ContactsListHeader_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (((ContactsListHeader)sender) != null && ((ContactsListHeader)sender).DataContext != null)
            {
                if (((ContactsListHeader)sender).DataContext is CContactsListExt)
                {
                    this._selectedList = ((CContactsListExt)((ContactsListHeader)sender).DataContext);
                }
            }
        }

        /// <summary>
        /// Repeats the fold state and total after load. Values set before the template was applied
        /// could not reach its visual states or its MyTotal block, since GoToState finds no states
        /// without a template.
        /// </summary>
        void ContactsListHeader_Loaded(object sender, RoutedEventArgs e)
        {
            onFoldUp(this.FoldUp);

            if (_total != null)
            {
                displayTotalContacts();
            }
        }

        #endregion

        #region ------------ Methodes ------------

        /// <summary>
        /// Parts are fetched after the base call. Handlers are attached only to parts that were
        /// found, and a template applied again fetches and wires its new parts.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _title = GetTemplateChild(MyTitle) as TextBlock;
            _total = GetTemplateChild(MyTotal) as TextBlock;
            _titleEdition = GetTemplateChild(MyTitleEdition) as TextBox;
            _edit = GetTemplateChild(MyEdit) as Button;
            _editValidation = GetTemplateChild(MyEditValidation) as Button;
            _public = GetTemplateChild(MyPublic) as Button;
            _add = GetTemplateChild(MyAdd) as Button;
            _clear = GetTemplateChild(MyClear) as Button;

            if (_titleEdition != null)
            {
                _titleEdition.KeyUp += new KeyEventHandler(_titleEdition_KeyUp);
                _titleEdition.LostFocus += new RoutedEventHandler(_titleEdition_LostFocus);
            }

            if (_edit != null)
            {
                _edit.Click += new RoutedEventHandler(_edit_Click);
            }

            if (_editValidation != null)
            {
                _editValidation.Click += new RoutedEventHandler(_editValidation_Click);
            }

            if (_clear != null)
            {
                _clear.Click += new RoutedEventHandler(_clear_Click);
                _clear.MouseEnter += new MouseEventHandler(_clear_MouseEnter);
                _clear.MouseLeave += new MouseEventHandler(_clear_MouseLeave);
            }

            // An empty or null Title leaves whatever text the template gives MyTitle.
            if (!string.IsNullOrEmpty(this.Title))
            {
                _title.Text = this.Title;
            }

            // The Public button is only ever collapsed here, for headers that are not list view
            // headers. Otherwise the template's own visibility stands.
            if (!this.IsListViewHeader)
            {
                if (_public != null)
                {
                    _public.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
            
            // For the my-lists header the Add button is shown and bound to the AddList value
            // current at this moment.
            if (IsMyListsHeader && _add != null)
            {
                _add.Visibility = System.Windows.Visibility.Visible;

                _add.Command = this.AddList;
            }
        }

        private void displayTotalContacts()
        {
            if (_total != null)
            {
                _total.Text = this.TotalContacts;
            }
        }

        private void _clear_MouseLeave(object sender, MouseEventArgs e)
        {
            _isClearFocus = false;
        }

        private void _clear_MouseEnter(object sender, MouseEventArgs e)
        {
            _isClearFocus = true;
        }

        /// <summary>
        /// Only Enter ends editing. It returns to IsNotFoldUp whatever the FoldUp value is.
        /// </summary>
        private void _titleEdition_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                VisualStateManager.GoToState(this, "IsNotFoldUp", true);
            }
        }

        /// <summary>
        /// Losing focus ends editing unless the pointer is over Clear, so moving to the Clear
        /// button keeps the editor visible until Clear is clicked.
        /// </summary>
        private void _titleEdition_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!_isClearFocus)
            {
                VisualStateManager.GoToState(this, "IsNotFoldUp", true);
            }
        }

        /// <summary>
        /// Clear also returns to IsNotFoldUp. This is the exit that the LostFocus handler defers
        /// to.
        /// </summary>
        private void _clear_Click(object sender, RoutedEventArgs e)
        {
            VisualStateManager.GoToState(this, "IsNotFoldUp", true);
        }

        private void _editValidation_Click(object sender, RoutedEventArgs e)
        {
            VisualStateManager.GoToState(this, "IsNotFoldUp", true);
        }

        /// <summary>
        /// Saves the current title, focuses the edit box, then switches to the Edition state.
        /// </summary>
        private void _edit_Click(object sender, RoutedEventArgs e)
        {
            _lastTitle = _title.Text;

            if (_titleEdition != null)
            {
                _titleEdition.Focus();
            }

            VisualStateManager.GoToState(this, "Edition", true);
        }

        /// <summary>
        /// Shared by the FoldUp callback and the Loaded handler. Both states are requested with
        /// transitions.
        /// </summary>
        private void onFoldUp(bool isFoldUp)
        {
            if (isFoldUp)
            {
                VisualStateManager.GoToState(this, "IsFoldUp", true);
            }
            else
            {
                VisualStateManager.GoToState(this, "IsNotFoldUp", true);
            }
        }

        #endregion
    }
}
