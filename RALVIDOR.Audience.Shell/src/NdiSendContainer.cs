// Stand-in for NewTek.NDI.WPF.NdiSendContainer (NDI SDK WPF sender): here a plain ContentControl that shows
// its content; no NDI stream is sent. It sits in this assembly because AudienceShell.xaml maps its xmlns
// (clr-namespace:NewTek.NDI.WPF) without assembly=.
using System.Windows.Controls;

namespace NewTek.NDI.WPF
{
    public class NdiSendContainer : ContentControl
    {
    }
}
