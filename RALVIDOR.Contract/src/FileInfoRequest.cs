/*
 * Request contract holding a single data-member field, FileName, exposed as a public field rather
 * than a property.
 */
using System.Runtime.Serialization;

namespace RALVIDOR.Contract {
	[DataContract()]
	public class FileInfoRequest
	{

		#region Member Variables

		[DataMember()]
		public string FileName;

		#endregion //Member Variables


		#region Properties


		#endregion //Properties	

	
	}
}
