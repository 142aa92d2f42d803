/*
 * Subclass of AllianceHybridViewModel that adds no members and takes all its behaviour from that
 * base.
 */
using RALVIDOR.Base;
using RALVIDOR.Contract;

namespace RALVIDOR.Audience.Module.ViewModels
{
    internal class AlliancePairingViewModel : AllianceHybridViewModel
    {
        public AlliancePairingViewModel()
        {
        }
    }
}
