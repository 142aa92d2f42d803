using RALVIDOR.Contract.Interfaces;

namespace RALVIDOR.GameSpecific.Module.FieldTest.Interfaces
{
    /// <summary>
    /// The field test's game-generic controller as this season implements it.
    /// </summary>
    public interface IFieldTestGameSpecificController : IFieldTestGameGenericController
    {
    }
}
