/*
 * Code-behind for the documentation view; it only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight;
using ZenvoTec.Helpers;
using ZenvoTec.ViewModels.Preferences.Help;

namespace RalmeVik.Documentation
{
    public partial class DocumentationControl : UserControl
    {
        public DocumentationControl()
        {
            InitializeComponent();
          

        }


    }
}
