using System;

namespace QuaviNor
{
	/// <summary>
	/// All IDP specific exceptions inherit from this class.
	/// </summary>
	public class GenericException:Exception
	{
		private string code = "";

		/// <summary>
		/// The message is localized here, once, in the language in effect at construction.
		/// </summary>
		public GenericException(string code, Exception cause):base(CommonErrors.GetLocalizedMessage(code), cause)
		{
			this.code = code;
		}

		public GenericException(string code):base(CommonErrors.GetLocalizedMessage(code)) 
		{
			this.code = code;
		}

		/// <summary>
		/// Returns the raw code for comparison with CommonErrors values.
		/// </summary>
		public string getCode() 
		{
			return code;
		}
	}
}
