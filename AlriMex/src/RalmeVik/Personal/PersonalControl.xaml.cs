/*
 * Code-behind for the personal settings view; its constructor only loads the XAML layout, and the
 * class has no other members.
 */
using System.Windows.Controls;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Browser;
using System.Windows.Media.Animation;

using ZenvoTec.Utils;
using TWS_Localizing;
using TWS_Localizing.Languages;
using TWS_Database;

namespace RalmeVik.Personal
{
    public partial class PersonalControl : UserControl
    {
        public PersonalControl()
        {
            InitializeComponent();
        }
    }
}
