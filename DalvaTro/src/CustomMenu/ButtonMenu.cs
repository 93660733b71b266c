using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using ZenvoTec.ViewModels;
using DalvaTro.CustomMenu;

namespace DalvaTro.CustomMenu
{
	/// <summary>
	/// Button that opens the shared Menu popup under itself, listing Items.
	/// </summary>
	public class ButtonMenu : Button, IButtonMenu
	{
		/// <summary>
		/// The attached <see cref="Items" /> DependencyProperty.
		/// </summary>
		public static readonly DependencyProperty ItemsProperty = DependencyProperty.Register("Items", typeof(ObservableCollection<CMenuItem>), typeof(ButtonMenu), new PropertyMetadata((object)null, UpdateItems));

		/// <summary>
		/// Gets or sets the binded data associated with the current page.
		/// </summary>
		/// <value>The binded items.</value>
		public ObservableCollection<CMenuItem> Items
		{
			get
			{
				// Stays null until set; Menu uses it as the DataContext of the item list.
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
            ((ButtonMenu)d).Items = e.NewValue as ObservableCollection<CMenuItem>;
		}

		#region IButtonMenu Members
        /// <summary>
        /// The attached <see cref="MenuWidht" /> DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty MenuWidhtProperty = DependencyProperty.Register("MenuWidht", typeof(double), typeof(ButtonMenu), new PropertyMetadata(140d));
        /// <summary>
        /// Gets or sets the menu width.
        /// </summary>
        /// <value>The menu width.</value>
        public double MenuWidht
        {
            get
            {
                // Defaults to 140. Menu caps it at the window width minus 10.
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
        public static readonly DependencyProperty MenuHeightProperty = DependencyProperty.Register("MenuHeight", typeof(double), typeof(ButtonMenu), new PropertyMetadata(double.NaN));
        /// <summary>
        /// Gets or sets the menu height.
        /// </summary>
        /// <value>The menu height.</value>
        public double MenuHeight
        {
            get
            {
                // The NaN default means no height limit; any other value becomes the menu's
                // MaxHeight.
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
        /// Initializes a new instance of the <see cref="ButtonMenu" /> class.
        /// </summary>
        public ButtonMenu()
            : base()
        {
            // Subscribed once here, so each click calls Menu.Open exactly once.
            Click += ButtonMenu_Click;
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="ButtonMenu" /> class.
        /// </summary>
        ~ButtonMenu()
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
            // Menu keeps one static popup, so while any menu is open this click closes it instead
            // of opening another.
            Menu.Open(this, this);
        }
		#endregion
	}
}
