using RALVIDOR.Audience.Module.GameSpecific.S2022.ViewModels;
using RALVIDOR.Base;
using RALVIDOR.Common.Contract.Enums;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Messages;

namespace RALVIDOR.Audience.Module.ViewModels
{
    /// <summary>
    /// Empty subclass that takes all its behaviour from AllianceHybridViewModel.
    /// </summary>
    internal class AlliancePairingViewModel : AllianceHybridViewModel
    {
        public AlliancePairingViewModel()
        {
        }
    }
}
