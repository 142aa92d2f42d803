/*
 * Code-behind for the match review view. It sets its view model as DataContext. It also exposes
 * six static, read-only alliance and station pairs, one for each robot position, so the XAML can
 * reference shared instances as button parameters.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.GameSpecific.Module.Match.ViewModels;
using System;
using System.Windows.Controls;

namespace RALVIDOR.GameSpecific.Module.Match.Views
{
    /// <summary>
    /// Interaction logic for MatchReview.xaml
    /// </summary>
    public partial class MatchReview : UserControl
    {
        // The (alliance, station) parameters of the log buttons.
        public static readonly Tuple<AllianceType, StationType> Red1 = Tuple.Create(AllianceType.Red, StationType.Station1);
        /// <summary>
        /// Each pair is created once when the class is initialised, so every reference in XAML
        /// receives the same tuple instance.
        /// </summary>
        public static readonly Tuple<AllianceType, StationType> Red2 = Tuple.Create(AllianceType.Red, StationType.Station2);
        public static readonly Tuple<AllianceType, StationType> Red3 = Tuple.Create(AllianceType.Red, StationType.Station3);
        public static readonly Tuple<AllianceType, StationType> Blue1 = Tuple.Create(AllianceType.Blue, StationType.Station1);
        public static readonly Tuple<AllianceType, StationType> Blue2 = Tuple.Create(AllianceType.Blue, StationType.Station2);
        public static readonly Tuple<AllianceType, StationType> Blue3 = Tuple.Create(AllianceType.Blue, StationType.Station3);

        /// <summary>
        /// Unlike the other views, this control does not hook Loaded, so it runs no load command on
        /// its view model.
        /// </summary>
        public MatchReview(MatchReviewViewModel vm)
        {
            DataContext = vm;
            InitializeComponent();
        }
    }
}
