/*
 * An empty user control that only loads its markup. Its finalizer does nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace AlriMex.Conversations.View
{
    public partial class ConversationTest : UserControl
    {
        public ConversationTest()
        {
            InitializeComponent();
        }

        ~ConversationTest()
        {

        }
    }
}
