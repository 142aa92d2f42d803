namespace RALVIDOR.Audience.Module.ViewModels
{
    /// <summary>
    /// Adds no behavior; it uses the base four-team alliance layout unchanged.
    /// </summary>
    public class AllianceHybrid4Team6AllianceViewModel: AllianceHybrid4TeamViewModel
    {
        public AllianceHybrid4Team6AllianceViewModel()
        {
        }
    }
}
