/*
 * Defines a view model for one vault's scoring state. It holds three cube slot placements, cube
 * counts, an image path and Played, Fault and Queue flags, and raises change notifications.
 */
namespace RALVIDOR.GameSpecific.Module.Match.Interfaces
{
    using System.ComponentModel;

    using RALVIDOR.GameSpecific.S2018.Enums;

    public interface IVaultScoringViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Links back to the owning alliance view model and is read-only through this interface.
        /// </summary>
        IAllianceScoringViewModel ParentViewModel { get; }
        VaultType Vault { get; }
        string PowerUpImage { get; set; }
        CubePlacementType Cube3Placement { get; set; }
        CubePlacementType Cube2Placement { get; set; }
        CubePlacementType Cube1Placement { get; set; }
        int TotalCubes { get; set; }
        int PlayedCubes { get; set; }
        bool Played { get; set; }
        bool Fault { get; set; }
        bool Queue { get; set; }
        void Reset();
    }
}
