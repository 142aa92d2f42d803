using RALVIDOR.Contract.Interfaces;

namespace RALVIDOR.DataService
{
    public partial class ReportsDataService : EventBaseLocalDataService, IReportsDataService, IEventBaseDataService
    {
    }
}
