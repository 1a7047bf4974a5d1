/*
 * Animates a ProgressBar's Value from the old value to the new one over half a second whenever
 * Value changes. OnAttached hooks ValueChanged, and the handler starts a DoubleAnimation and sets
 * a flag that Animation_Completed clears. Any change that arrives while an animation is still
 * running is not animated.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;
using System.Windows.Media.Animation;

namespace WebGate.ViewModel.Behaviors
{
    class ProgresBarAnimateBehavior : Behavior<ProgressBar>
    {
        private bool _IsAnimating;

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.ValueChanged += ProgressBar_ValueChanged;
        }

        /// <summary>
        /// 値の変化を旧値から新値へのアニメーションで表示する(アニメーション中の変化は飛ばす)
        /// </summary>
        private void ProgressBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (_IsAnimating)
            {
                return;
            }
            _IsAnimating = true;
            // FillBehavior.Stop drops the animated value when the animation ends, so the bar
            // settles on the set value; for example, a change from 30 to 60 animates and then
            // rests at 60.
            DoubleAnimation animation = new DoubleAnimation(e.OldValue, e.NewValue, new Duration(TimeSpan.FromSeconds(0.5)), FillBehavior.Stop);
            animation.Completed += Animation_Completed;
            AssociatedObject.BeginAnimation(RangeBase.ValueProperty, animation);
        }

        private void Animation_Completed(object sender, EventArgs e)
        {
            _IsAnimating = false;
        }
    }
}
