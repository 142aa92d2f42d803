using System.Windows;
using Syncfusion.Windows.Tools.Controls;
using System.Windows.Controls;
using Syncfusion.Windows.Tools;
using RALVIDOR.Settings.Module.Events;
using RALVIDOR.DataService;
using RALVIDOR.Base;
using RALVIDOR.DataModel.Dto;
using RALVIDOR.DataService.GameSpecific;
using RALVIDOR.Common.Contract;
using RALVIDOR.EventWizard.Module.Events;

namespace RALVIDOR.GameSpecific.Module.Match.Views
{
    public partial class ControlPanel : UserControl
    {
        public ControlPanel()
        {
            // Builds the XAML layout and sets the six named Yes/No button fields, which are null
            // before this call.
            InitializeComponent();
        }
    }
}
