/*
 * Debounces a Slider's bound Value: the first ValueChanged starts a 500 ms timer, changes during
 * that time only reset nothing and are absorbed, and on the tick the timer stops and UpdateSource
 * pushes the current value. At most one push happens per interval while the slider moves.
 */
using System;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Windows.Threading;

namespace DalvaTro.Behavior
{
    public class EnableSliderMouseBehavior : Behavior<Slider>
    {
        DispatcherTimer _timer;

        protected override void OnAttached()
        {
            _timer = new DispatcherTimer();
            _timer.Interval = new TimeSpan(0, 0, 0, 0, 500);
            _timer.Tick += _timer_Tick;

            base.OnAttached();

            this.AssociatedObject.ValueChanged += AssociatedObject_ValueChanged;
        }

        void _timer_Tick(object sender, EventArgs e)
        {
            _timer.Stop();
            // The Value property must be bound when the timer fires, since the expression is used
            // without a check.
            AssociatedObject.GetBindingExpression(Slider.ValueProperty).UpdateSource();
        }

        void AssociatedObject_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
        {
            if (!_timer.IsEnabled)
                _timer.Start();
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            _timer.Tick -= _timer_Tick;
            _timer = null;
            this.AssociatedObject.ValueChanged -= AssociatedObject_ValueChanged;
        }
    }
}
