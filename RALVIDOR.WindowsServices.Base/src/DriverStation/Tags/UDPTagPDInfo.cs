/*
 * The factory creates this tag for UDPDSTags.PDInfo, but both SectionData accessors throw
 * NotImplementedException, so reading its TagData throws as well.
 */
namespace RALVIDOR.WindowsServices.Base.DriverStation.Tags
{
    internal class UDPTagPDInfo : UDPTagBase
    {
        #region Ctor
        public UDPTagPDInfo() { }
        #endregion Ctor

        public override byte[] SectionData
        {
            get => throw new System.NotImplementedException($"get {nameof(SectionData)} not implemented");
            set
            {
                throw new System.NotImplementedException($"set {nameof(SectionData)} not implemented");
            }
        }
    }
}
