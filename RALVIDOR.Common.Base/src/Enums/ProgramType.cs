namespace RALVIDOR.Common.Base.Enums
{
    public enum ProgramType
    {
        /// <summary>
        /// Unknown is -1, so zero, the default, means ProgramSELVIBEX.
        /// </summary>
        ProgramUnknown = -1,
        ProgramSELVIBEX = 0,
        ProgramFTC = 1,
        ProgramFLL = 2,
        ProgramFLLJ = 3
    }
}
