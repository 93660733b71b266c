/*
 * Shows every public property of the assigned contact as a name/value row in a paged list. When
 * the control loads, reflection reads each property of Contact and turns null values into empty
 * strings. The rows are wrapped in a PagedCollectionView that the data pager and the list box
 * share, so paging drives what the list shows. Contact has to be set before Loaded fires.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using SELDAREX_Database;

namespace RalmeVik.Component
{
    public partial class DisplayContactsAllDetails : UserControl
    {
        public DisplayContactsAllDetails()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(DisplayContactsAllDetails_Loaded);
            
        }

        void DisplayContactsAllDetails_Loaded(object sender, RoutedEventArgs e)
        {
            // GetType() uses the runtime type, so properties declared on a derived contact type
            // are listed as well. Contact must be non-null here.
            var contactInfo = Contact.GetType().GetProperties();
            var lstOptions = new List<CContactInfo>();
            foreach (var item in contactInfo)
            {
                var rawValue = item.GetValue(Contact, null);
                // Example: a property holding null becomes the row value "", and an int 5 becomes
                // "5".
                var val = rawValue != null ? rawValue.ToString() : string.Empty;
                var contact = new CContactInfo { PropertyName = item.Name, Value = val };
                lstOptions.Add(contact);
             // The view is rebuilt and reassigned on each pass of the loop. After the last
             // property, both controls hold a view over the complete list.
             var pcv = new PagedCollectionView(lstOptions);

             dataPager1.Source = pcv;
             listBox1.ItemsSource = pcv;
       

            }
        }

        private CContact _contact;

        public CContact Contact
        {
            get { return _contact; }
            set { _contact = value; }
        }
    }


    /// <summary>
    /// One display row: a property name and that property's value rendered as text.
    /// </summary>
    public class CContactInfo{
        private string _propertyName;
        private string _value;

        public string PropertyName
        {
            get { return _propertyName; }
            set { _propertyName = value; }
        }


        public string Value
        {
            get {return _value;}
            set { _value = value; }
        }


        
    }
}
