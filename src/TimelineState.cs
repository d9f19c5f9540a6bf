/*
 * Timeline playback states; the default value is Stopped, the first member at zero.
 */
namespace SylaDor
{
    public enum TimelineState
    {
        Stopped,
        Playing,
        Paused
    }
}
