using System;

namespace QuaviNor
{
	/// <summary>
	/// IDP errors are reported using this type of exception.
	/// </summary>
	public class IDException : GenericException
	{
		/// <summary>
		/// Has no cause overload, so no underlying exception is kept.
		/// </summary>
		public IDException(String code):base(code){}		
	}
}
