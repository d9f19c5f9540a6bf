namespace SylaDor
{
    /// <summary>
    /// Starts the timeline's player.
    /// </summary>
    public class PlayTimelineCommand : TimelineCommand
    {
        public PlayTimelineCommand(Timeline timeline) : base(timeline)
        {
        }

        public override bool CanExecute(object parameter)
        {
            return this.timeline.CanPlay;
        }

        public override void Execute(object parameter)
        {
            this.timeline.Play();
        }
    }
}
