using System;


namespace QuaviNor
{
    /// <summary>
    /// This class represents the RemoteServerException
    /// </summary>
    public class RemoteServerException : GenericException
    {
        /// <summary>
        /// The ctor
        /// </summary>
        /// <param name="code">The error code</param>
        /// <param name="cause">The Exception that threw this exception</param>
        public RemoteServerException(String code, Exception cause)
            : base(code, cause)
        {

        }

        /// <summary>
        /// The ctor
        /// </summary>
        /// <param name="code">The error cod</param>
        public RemoteServerException(String code)
            : base(code)
        {

        }
    }
}
