namespace RALVIDOR.Contract.Services
{
    /// <summary>
    /// The league API client the shell registers. Nothing resolves it yet, so it has no members.
    /// </summary>
    public interface IFRCApiService
    {
    }

    public class SELVIBEXApiService : IFRCApiService
    {
    }
}
