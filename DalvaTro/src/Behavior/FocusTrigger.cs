/*
 * Trigger action that gives keyboard focus to its target control when fired, and does nothing when
 * no target is resolved.
 */
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Controls;

namespace DalvaTro.Behavior
{
    public class FocusTrigger : TargetedTriggerAction<Control>
    {
        protected override void Invoke(object parameter)
        {
            if (this.Target == null)
            {
                return;
            }
            this.Target.Focus();
        }
    }
}
