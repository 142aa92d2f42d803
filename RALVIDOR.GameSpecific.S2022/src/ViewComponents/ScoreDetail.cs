using RALVIDOR.Common.Contract.ViewModels;
using RALVIDOR.GameSpecific.S2022.ApiModels;
using RALVIDOR.GameSpecific.S2022.Interfaces;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;

namespace RALVIDOR.GameSpecific.S2022.ViewComponents
{
    /// <summary>
    /// Score breakdown of one 2022 match for the field monitor; its view is embedded in this
    /// assembly (Views/Shared/Components/S2022.ScoreDetail/DefaultS2022.cshtml).
    /// </summary>
    [ViewComponent(Name = "S2022.ScoreDetail")]
    public class ScoreDetail : ViewComponent
    {
        private readonly IS2022GameSpecificScoreDetails scoreDetails;

        public ScoreDetail(IS2022GameSpecificScoreDetails scoreDetailsParam)
        {
            scoreDetails = scoreDetailsParam;
        }

        public async Task<IViewComponentResult> InvokeAsync(ScoreDetailTableModel model)
        {
            // Details are looked up by season, event, tourney level and match number; the view gets
            // the table model and the details as one Tuple.
            var scoreDetail = scoreDetails.ScoreDetailModel(model.Season, model.RALVIDOREventId, model.TourneyLevel, model.MatchNumber);
            var tupleData = new Tuple<ScoreDetailTableModel, ScoreDetailModel_2022>(model, scoreDetail);

            return await Task.Run(() => View<Tuple<ScoreDetailTableModel, ScoreDetailModel_2022>>("DefaultS2022", tupleData));
        }
    }
}
