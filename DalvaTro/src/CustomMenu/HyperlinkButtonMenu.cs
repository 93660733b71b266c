using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using ZenvoTec.ViewModels;
using DalvaTro.CustomMenu;

namespace DalvaTro.CustomMenu
{
	/// <summary>
	/// Hyperlink-styled variant of ButtonMenu with the same properties and the same click
	/// behaviour.
	/// </summary>
	public class HyperlinkButtonMenu : HyperlinkButton, IButtonMenu
	{
		/// <summary>
		/// The attached <see cref="Items" /> DependencyProperty.
		/// </summary>
		public static readonly DependencyProperty ItemsProperty = DependencyProperty.Register("Items", typeof(ObservableCollection<CMenuItem>), typeof(HyperlinkButtonMenu), new PropertyMetadata((object)null, UpdateItems));

		/// <summary>
		/// Gets or sets the binded data associated with the current page.
		/// </summary>
		/// <value>The binded items.</value>
		public ObservableCollection<CMenuItem> Items
		{
			get
			{
				// Null until set; Menu binds it as the DataContext of the displayed item list.
				return (ObservableCollection<CMenuItem>)base.GetValue(ItemsProperty);
			}
			set
			{
				base.SetValue(ItemsProperty, value);
			}
		}

		/// <summary>
		/// Updates the Items when the menu is changed.
		/// </summary>
		/// <param name="d">The DependencyObject being changed.</param>
		/// <param name="e">The properties changed.</param>
		private static void UpdateItems(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            ((HyperlinkButtonMenu)d).Items = e.NewValue as ObservableCollection<CMenuItem>;
		}

		#region IButtonMenu Members
        /// <summary>
        /// The attached <see cref="MenuWidht" /> DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty MenuWidhtProperty = DependencyProperty.Register("MenuWidht", typeof(double), typeof(HyperlinkButtonMenu), new PropertyMetadata(140d));
        /// <summary>
        /// Gets or sets the menu width.
        /// </summary>
        /// <value>The menu width.</value>
        public double MenuWidht
        {
            get
            {
                // Width of the opened menu, 140 by default; Menu narrows it to the window width
                // minus 10 when wider.
                return (double)GetValue(MenuWidhtProperty);
            }
            set
            {
                SetValue(MenuWidhtProperty, value);
            }
        }

        /// <summary>
        /// The attached <see cref="MenuHeight" /> DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty MenuHeightProperty = DependencyProperty.Register("MenuHeight", typeof(double), typeof(HyperlinkButtonMenu), new PropertyMetadata(double.NaN));
        /// <summary>
        /// Gets or sets the menu height.
        /// </summary>
        /// <value>The menu height.</value>
        public double MenuHeight
        {
            get
            {
                // NaN by default, meaning unlimited; a real number is applied as MaxHeight of the
                // menu.
                return (double)GetValue(MenuHeightProperty);
            }
            set
            {
                SetValue(MenuHeightProperty, value);
            }
        }
		#endregion

		#region Cosntructors and Desctructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HyperlinkButtonMenu" /> class.
        /// </summary>
        public HyperlinkButtonMenu()
            : base()
        {
            // Attached in the constructor, so every click goes through Menu.Open.
            Click += ButtonMenu_Click;
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="HyperlinkButtonMenu" /> class.
        /// </summary>
        ~HyperlinkButtonMenu()
        {
        }
		#endregion

		#region Events
        /// <summary>
        /// Handles the Click event of the ButtonMenu control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void ButtonMenu_Click(object sender, RoutedEventArgs e)
        {
            // Opening toggles the single shared popup: if one is already open, it is closed and
            // nothing opens.
            Menu.Open(this, this);
        }
		#endregion
	}
}
