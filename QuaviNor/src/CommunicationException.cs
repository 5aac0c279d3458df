using System;

namespace QuaviNor
{
	/// <summary>
	/// Use this exception to report Transport layer errors.
	/// </summary>
	public class CommunicationException : GenericException
	{
		/// <summary>
		/// Keeps the underlying transport exception as InnerException.
		/// </summary>
		public CommunicationException(string code, Exception cause):base(code, cause){}
		public CommunicationException(string code):base(code){}						 
	}
}
