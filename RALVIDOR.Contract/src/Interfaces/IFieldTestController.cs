/*
 * Field test controller that adds an open hook and an awaitable hardware status refresh.
 */
using System.Threading.Tasks;

namespace RALVIDOR.Contract.Interfaces
{
    public interface IFieldTestController : IController
    {
        void OnOpenFieldTest();

        Task<FieldHardwareStatus> HardwareStatusRefresh();
    }
}
