/*
 * Game controller contract in which each red or blue On...Loaded notification pairs with a
 * read-only flag of the same name. OnScoringViewModelLoaded is the only notification without a
 * matching flag.
 */
namespace RALVIDOR.Contract.Interfaces
{
    public interface IGameGenericController : IController
    {
        void OnRedScoringViewModelLoaded();
        void OnBlueScoringViewModelLoaded();
        void OnRedSpecificDetailsViewModelLoaded();
        void OnBlueSpecificDetailsViewModelLoaded();
        void OnScoringViewModelLoaded();

        bool BlueScoringViewModelLoaded { get; }
        bool RedScoringViewModelLoaded { get; }

        bool BlueSpecificDetailsViewModelLoaded { get; }
        bool RedSpecificDetailsViewModelLoaded { get; }
    }
}
