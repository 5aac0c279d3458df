namespace QuaviNor
{
	/// <summary>
	/// Clients should catch this exception to detect and handle
	/// ID card authentication errors.
	/// </summary>
	public class IDCardException : IDException
	{
		/// <summary>
		/// Catching IDException also catches this, so catch this type first.
		/// </summary>
		public IDCardException(string code):base(code){}		
	}
}
