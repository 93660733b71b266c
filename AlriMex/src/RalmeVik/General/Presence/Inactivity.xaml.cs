/*
 * Code-behind for the inactivity preferences view; the constructor only loads its XAML layout.
 */
using System.Windows.Controls;
using GalaSoft.MvvmLight.Command;
using System.Windows;
using ZenvoTec.ViewModels;
using ZenvoTec.ViewModels.Preferences;

namespace RalmeVik.General.Presence
{
    public partial class Inactivity : UserControl
    {
        public Inactivity()
        {
            InitializeComponent();           
        }               
    }
}
