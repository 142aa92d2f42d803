using RALVIDOR.Common.Infrastructure.DynamicSearch;
using RALVIDOR.Contract.Interfaces;
using Microsoft.Practices.EnterpriseLibrary.TransientFaultHandling;

namespace RALVIDOR.DataService
{
    public partial class ReportsDataService : EventBaseLocalDataService, IReportsDataService, IEventBaseDataService
    {
    }
}
