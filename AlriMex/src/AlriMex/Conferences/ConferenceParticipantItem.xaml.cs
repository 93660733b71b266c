/*
 * Code-behind for one participant entry; it only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace AlriMex.Conferences
{
	public partial class ConferenceParticipantItem : UserControl
	{
		public ConferenceParticipantItem()
		{
			InitializeComponent();
		}
	}
}
