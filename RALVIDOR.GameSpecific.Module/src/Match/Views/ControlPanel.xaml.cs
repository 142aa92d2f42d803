/*
 * Code-behind for a WPF user control whose layout and bindings live in its markup; it adds no
 * logic of its own.
 */
using System.Windows;
using Syncfusion.Windows.Tools.Controls;
using System.Windows.Controls;
using Syncfusion.Windows.Tools;
using RALVIDOR.DataService;
using RALVIDOR.Base;
using RALVIDOR.DataService.GameSpecific;
using RALVIDOR.Common.Contract;

namespace RALVIDOR.GameSpecific.Module.Match.Views
{
    public partial class ControlPanel : UserControl
    {
        public ControlPanel()
        {
            // Loads the control's markup into this instance; without this call the control would
            // display nothing.
            InitializeComponent();
        }
    }
}
