/*
 * Code-behind for the calendar information control, which only loads its XAML markup when it is
 * constructed.
 */
using System;
using System.Windows.Controls;

namespace AlriMex.Components.Informations
{
    public partial class Calendar : UserControl
    {
        public Calendar()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception) { }
        }
    }
}
