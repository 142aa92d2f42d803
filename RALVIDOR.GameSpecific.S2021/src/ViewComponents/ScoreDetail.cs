/*
 * Renders the score detail table for one match. It looks up the detail through the injected
 * score-details service using season, event, tournament level and match number from the caller's
 * model. The caller's model and the result are then handed together to the default view.
 */
using RALVIDOR.Common.Contract.ViewModels;
using RALVIDOR.GameSpecific.S2021.ApiModels;
using RALVIDOR.GameSpecific.S2021.Interfaces;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;

namespace RALVIDOR.GameSpecific.S2021.ViewComponents
{
    [ViewComponent(Name = "S2021.ScoreDetail")]
    public class ScoreDetail : ViewComponent
    {
        private readonly IS2021GameSpecificScoreDetails scoreDetails;

        public async Task<IViewComponentResult> InvokeAsync(ScoreDetailTableModel model)
        {
            var scoreDetail = scoreDetails.ScoreDetailModel(model.Season, model.RALVIDOREventId, model.TourneyLevel, model.MatchNumber);
            // A tuple lets the view receive both the caller's table model and the looked-up detail
            // as a single model.
            var tupleData = new Tuple<ScoreDetailTableModel, ScoreDetailModel_2021>(model, scoreDetail);

            return await Task.Run(() => View<Tuple<ScoreDetailTableModel, ScoreDetailModel_2021>>("DefaultS2021", tupleData));
        }

        public ScoreDetail(RALVIDOR.GameSpecific.S2021.Interfaces.IS2021GameSpecificScoreDetails scoreDetailsParam)
        {
            scoreDetails = scoreDetailsParam;
        }

    }

}
