/*
 * Finds the first FrameworkElement of a given type whose Name matches, searching the visual tree
 * below an element depth first. Children are visited in index order, and each child's whole
 * subtree is searched before its next sibling.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace DalvaTro.Extensions
{
    public static class VisualElementHelper
    {
        public static T FindName<T>(this DependencyObject reference, string name) where T : FrameworkElement
        {
            return FindNameInternal<T>(name, reference);
        }

        /// <summary>
        /// The starting element itself is never tested; null comes back when nothing below it
        /// matches.
        /// </summary>
        private static T FindNameInternal<T>(string name, DependencyObject reference) where T : FrameworkElement
        {
            foreach (var child in GetChildren(reference))
            {
                // A child of another type is skipped for matching, but its subtree is still
                // searched.
                var element = child as T;
                if (element != null && element.Name == name)
                {
                    return element;
                }

                element = FindNameInternal<T>(name, child);
                if (element != null)
                    return element;
            }
            return null;
        }

        private static IEnumerable<DependencyObject> GetChildren(DependencyObject reference)
        {
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(reference); i++)
            {
                yield return VisualTreeHelper.GetChild(reference, i);
            }
        }
    }
}
