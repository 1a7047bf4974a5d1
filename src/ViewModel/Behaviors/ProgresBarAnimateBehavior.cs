using System;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace WebGate.ViewModel.Behaviors
{
    class ProgresBarAnimateBehavior : Behavior<ProgressBar>
    {
        private bool _IsAnimating;

        private void Db_Completed(object sender, EventArgs e)
        {
            _IsAnimating = false;
        }
    }
}
