/*
 * Behavior that, when Enter is pressed in a control, moves the nearest Control ancestor to the
 * visual state named by StateName. If ParentName is set, the ancestor search starts from the
 * element with that name rather than from the associated control. FindParent does the upward walk
 * through the visual tree.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;

namespace DalvaTro.Behavior
{
    public class KeyEnterGoToState : Behavior<Control>
    {
        public static readonly DependencyProperty StateNameProperty = DependencyProperty.Register("StateName", typeof(string), typeof(KeyEnterGoToState), new PropertyMetadata(null));
        public static readonly DependencyProperty ParentNameProperty = DependencyProperty.Register("ParentName", typeof(string), typeof(KeyEnterGoToState), new PropertyMetadata(null));

        public string StateName
        {
            get { return (string)GetValue(StateNameProperty); }
            set { SetValue(StateNameProperty, value); }
        }

        public string ParentName
        {
            get { return (string) GetValue(ParentNameProperty); }
            set { SetValue(ParentNameProperty ,value);}
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            this.AssociatedObject.KeyDown += KeyDown;
        }
        
        private void KeyDown(object sender, KeyEventArgs e)
        {
            // Without a state name, Enter is ignored entirely.
            if (e.Key == Key.Enter && !string.IsNullOrEmpty(this.StateName))
            {
                if (!string.IsNullOrEmpty(this.ParentName))
                {
                    // FindName looks up ParentName in the associated control's namescope. The
                    // state change goes to the nearest Control above that element, not to the
                    // element itself.
                    VisualStateManager.GoToState(FindParent<Control>(this.AssociatedObject.FindName(this.ParentName) as UIElement), StateName, true);
                    return;
                }
                VisualStateManager.GoToState(FindParent<Control>(this.AssociatedObject), StateName, true);
            }
        }

        /// <summary>
        /// Climbs visual parents recursively and returns the first one of type T. The starting
        /// element itself is never returned. When the root is reached without a match, the result
        /// is null, since T is a reference type.
        /// </summary>
        public static T FindParent<T>(UIElement control) where T : UIElement
        {
            var parent = VisualTreeHelper.GetParent(control) as UIElement;

            if (parent != null)
            {
                if (parent is T)
                    return parent as T;
                return FindParent<T>(parent);
            }
            return default(T);
        }
    }
}
