namespace RALVIDOR.Common.Base.Enums
{
    /// <summary>
    /// Numbering starts at zero, so an unset value is RadioKiosk.
    /// </summary>
    public enum RALVIDORInstallersType
    {
        RadioKiosk = 0,
        RobotSimulator = 1,
        AudienceInstaller = 2,
        FTAAppUWP = 3
    }
}
