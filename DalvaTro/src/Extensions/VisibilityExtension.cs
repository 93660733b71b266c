/*
 * Flips a Visibility value: Visible becomes Collapsed, while both Collapsed and Hidden become
 * Visible, so Hidden is never returned.
 */
using System.Windows;

namespace DalvaTro.Extensions
{
    public static class VisibilityExtension
    {
        public static Visibility Inverse(this Visibility visibility)
        {
            if (visibility == Visibility.Visible)
            {
                visibility = Visibility.Collapsed;
            }
            else
            {
                visibility = Visibility.Visible;
            }
            return visibility;
        }
    }
}
