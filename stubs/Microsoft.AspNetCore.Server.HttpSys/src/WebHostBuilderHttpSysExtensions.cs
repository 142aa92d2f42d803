// Stand-in for Microsoft.AspNetCore.Server.HttpSys's UseHttpSys: there is no http.sys off
// Windows, so the host runs on Kestrel, listening on the URLs given to UseUrls.
namespace Microsoft.AspNetCore.Hosting
{
    public static class WebHostBuilderHttpSysExtensions
    {
        public static IWebHostBuilder UseHttpSys(this IWebHostBuilder hostBuilder)
        {
            return hostBuilder.UseKestrel();
        }
    }
}
