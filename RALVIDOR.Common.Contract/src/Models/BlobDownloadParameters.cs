/*
 * Carries what a blob download needs: event code and key, endpoint, SAS token, container name and
 * blob name, all as strings.
 */
namespace RALVIDOR.Common.Contract.Models
{
    public class BlobDownloadParameters
    {
        public string EventCode { get; set; }
        public string EventKey { get; set; }
        public string EndPoint { get; set; }
        public string SASToken { get; set; }
        public string ContainerName { get; set; }
        public string BlobName { get; set; }
    }
}
