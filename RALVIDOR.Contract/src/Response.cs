/*
 * Base response contract with a code and a message, which FileInfoResponse extends. Both setters
 * store values directly, with no equality check or change notification.
 */
using System.Runtime.Serialization;

namespace RALVIDOR.Contract {
	[DataContract()]
	public class Response
	{

		#region Member Variables

		/// <summary>
		/// A new Response starts with code 1 until a caller assigns another value.
		/// </summary>
		private int _responseCode = 1;

		private string _responseMessage;
		#endregion //Member Variables


		#region Properties


        [DataMember()]
        public int ResponseCode
        {
            get
            {
                return _responseCode;
            }
            set
            {
                _responseCode = value;
            }
        }

        [DataMember()]
		public string ResponseMessage
        {
            get
            {
                return _responseMessage;
            }
            set
            {
                _responseMessage = value;
            }
        }

		#endregion //Properties	

    
    }
}
