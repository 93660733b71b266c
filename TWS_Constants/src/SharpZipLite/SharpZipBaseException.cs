using System;

using SharpZipLite;

namespace SharpZipLite
{
	/// <summary>
	/// SharpZipBaseException represents exceptions specific to SharpZipLib classes and functions.
	/// SharpZipBaseException are thrown when CRC and mappings differ or compression/decompression
	/// cannot continue.
	/// </summary>
	public class SharpZipBaseException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the SharpZipBaseException class.
		/// </summary>
		public SharpZipBaseException()
		{
		}

		/// <summary>
		/// Initializes a new instance of the SharpZipBaseException class with a specified error message.
		/// </summary>
		/// <param name="message">A message describing the exception.</param>
		public SharpZipBaseException(string message) : base(message)
		{
		}

		/// <summary>
		/// Initialise a new instance of SharpZipBaseException
		/// </summary>
		/// <param name="message"></param>
		/// <param name="innerException"></param>
		public SharpZipBaseException(string message, Exception innerException) : base (message, innerException)
		{
		}
	}
}
