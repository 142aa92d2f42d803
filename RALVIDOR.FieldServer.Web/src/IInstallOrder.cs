namespace RALVIDOR.FieldServer.Web
{
    /// <summary>
    /// Defines the <see cref="IInstallOrder" />
    /// </summary>
    public interface IInstallOrder
    {
        /// <summary>
        /// Gets the Order
        /// </summary>
        int Order { get; }
    }
}
