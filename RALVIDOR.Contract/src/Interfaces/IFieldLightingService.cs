/*
 * WCF contract whose only operation is a write-only setter for the field lighting state.
 */
using System.ServiceModel;

using RALVIDOR.Base.Enums;

namespace RALVIDOR.Contract.Interfaces
{
    [ServiceContract]
    public interface IFieldLightingService
    {
        FieldLightingType FieldLighting { [OperationContract] set; }
    }
}
