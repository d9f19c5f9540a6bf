namespace SylaDor
{
    /// <summary>
    /// Stops the timeline's player.
    /// </summary>
    public class StopTimelineCommand : TimelineCommand
    {
        public StopTimelineCommand(Timeline timeline) : base(timeline)
        {
        }

        public override bool CanExecute(object parameter)
        {
            return this.timeline.CanStop;
        }

        public override void Execute(object parameter)
        {
            this.timeline.Stop();
        }
    }
}
