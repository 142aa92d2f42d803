/*
 * Game-specific field test hook linked to an IFieldTestController through a settable property. Its
 * hardware refresh returns a list of FieldWarning rather than a FieldHardwareStatus.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using RALVIDOR.Contract.Interfaces;

namespace RALVIDOR.Contract.Interfaces
{
    public interface IFieldTestGameGenericController
    {
        IFieldTestController FieldTestController { get; set; }

        void OnOpenFieldTest();

        void Close();

        Task<List<FieldWarning>> HardwareStatusRefresh();
    }
}
