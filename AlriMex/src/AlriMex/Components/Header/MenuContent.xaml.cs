/*
 * One presence menu entry: shows a label and an optional image, and carries the presence state it
 * stands for, exposed read-only as Type.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

using TWS_Constants;

namespace AlriMex.Components.Header
{
    public partial class MenuContent : UserControl
    {
        #region Private Fields

        /// <summary>
        /// Set only by the constructors; the parameterless one leaves it at the enum's zero value.
        /// </summary>
        private EPRESENCE_STATES _type;

        #endregion

        #region Public Properties

        public EPRESENCE_STATES Type
        {
            get
            {
                return _type;
            }
        }
        #endregion

        #region Constructor/Destructor

        public MenuContent()
        {
            InitializeComponent();
        }

        public MenuContent(EPRESENCE_STATES type,string menu,BitmapImage image)
        {
            InitializeComponent();
            TextBoxMenuName.Text = menu;
            myImage.Source = image;
            _type = type;
        }
        /// <summary>
        /// Without an image argument, myImage keeps whatever source its XAML gives it.
        /// </summary>
        public MenuContent(EPRESENCE_STATES type, string menu)
        {
            InitializeComponent();
            TextBoxMenuName.Text = menu;
            _type = type;
        }
        #endregion
    }
}
