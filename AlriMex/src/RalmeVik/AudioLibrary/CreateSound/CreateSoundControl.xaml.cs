/*
 * Code-behind for the create sound control; its constructor only loads the layout defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using SELDAREX_Localizing;
using SELDAREX_Localizing.Languages;
using SELDAREX_Logger;
using ZenvoTec;

namespace RalmeVik.AudioLibrary.CreateSound
{
    public partial class CreateSoundControl : UserControl
    {
        public CreateSoundControl()
        {
            InitializeComponent();
        }
    }
}
