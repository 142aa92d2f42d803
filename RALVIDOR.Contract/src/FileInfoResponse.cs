/*
 * Extends Response with a byte array, Data, serialized along with the inherited response code and
 * message.
 */
using System.Runtime.Serialization;

namespace RALVIDOR.Contract {
	[DataContract()]
	public class FileInfoResponse : Response
	{
		#region Member Variables

		[DataMember()]
		public byte[] Data;

		#endregion //Member Variables


		#region Properties


		#endregion //Properties	
	}
}
