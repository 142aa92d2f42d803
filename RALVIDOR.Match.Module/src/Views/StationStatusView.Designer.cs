namespace RALVIDOR.Match.Module.Views {
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    
    
    /// <summary>
    /// StationStatusView
    /// </summary>
    public partial class StationStatusView : UserControl, IStationStatus {
        private RALVIDOR.Infrastructure.Models.EventManagerPresentationModel _model;

        public StationStatusView() {
            InitializeComponent();
        }

        public StationStatusView(RALVIDOR.Infrastructure.Models.EventManagerPresentationModel model) {
            InitializeComponent();
            _model = model;
            this.DataContext = model;
        }
    }
}
