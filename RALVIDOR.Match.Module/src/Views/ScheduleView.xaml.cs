/*
 * Grid view of schedule entries bound to the shared presentation model, whose selection callers
 * can set.
 */
using System.Windows;
using System.Windows.Controls;
using RALVIDOR.Infrastructure.Models;
using RALVIDOR.Contract;
using RALVIDOR.Infrastructure;

namespace RALVIDOR.Match.Module.Views
{
    public partial class ScheduleView : UserControl, IScheduleView
    {
        private EventManagerPresentationModel _model;


        public ScheduleView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Binds to the given model; the parameterless constructor sets no data context.
        /// </summary>
        public ScheduleView(EventManagerPresentationModel model)
        {
            InitializeComponent();

            _model = model;

            this.DataContext = _model;
        }

        #region IScheduleView Members

        /// <summary>
        /// Selecting alone can leave the row off-screen, so it is also scrolled into view.
        /// </summary>
        public void SelectedItem(ScheduleDetailInfo item)
        {
            statusGrid.SelectedItem = item;
            statusGrid.ScrollIntoView(item);

        }

        #endregion

    }
}
