namespace RALVIDOR.FieldServer.Web.Configuration
{
    /// <summary>
    /// Defines the <see cref="AppSettings" />
    /// </summary>
    public class AppSettings
    {
        /// <summary>
        /// Address the web app uses for its SignalR connection.
        /// </summary>
        public string SignalREndPoint { get; set; }
    }
}
