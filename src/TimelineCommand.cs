namespace SylaDor
{
    using System;
    using System.Windows.Input;

    /// <summary>
    /// A command of the timeline's player, enabled by the timeline's state. It raises its own
    /// CanExecuteChanged, when the timeline calls RaiseCanExecuteChanged.
    /// </summary>
    public abstract class TimelineCommand : ICommand
    {
        protected readonly Timeline timeline;

        protected TimelineCommand(Timeline timeline)
        {
            this.timeline = timeline;
        }

        public event EventHandler CanExecuteChanged;

        public abstract bool CanExecute(object parameter);

        public abstract void Execute(object parameter);

        public void RaiseCanExecuteChanged()
        {
            var handler = this.CanExecuteChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
