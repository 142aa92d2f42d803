/*
 * Composite WPF event that passes a VideoSwitchInfo to its subscribers.
 */
namespace RALVIDOR.Infrastructure.Events
{
    using Microsoft.Practices.Composite.Wpf.Events;
    using RALVIDOR.Contract;

    public class VideoSwitchEvent : CompositeWpfEvent<VideoSwitchInfo>
    {
    }
}
