/*
 * Code-behind for the audio and video settings control; it only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace RalmeVik.AudioVideo
{
    public partial class AudioVideoControl : UserControl
    {
        public AudioVideoControl()
        {
            InitializeComponent();
        }
    }
}
