using System;

namespace Calrivex.Lib.CP3
{
	/// <summary>
	/// Thrown when a report file is in a format this loader cannot read; it adds no members beyond
	/// the standard exception constructors.
	/// </summary>
	public class FormatUnsupportedException : Exception
	{

		///<summary>
		/// Construct a new FormatUnsupportedException
		///</summary>
		public FormatUnsupportedException()
		{
		}

		///<summary>
		/// Construct a new FormatUnsupportedException containing the
		/// specfied error message.
		///</summary>
		/// <param name="message">An error message that contains detailed information about the exception</param>
		public FormatUnsupportedException(String message) : base(message)
		{
		}

		///<summary>
		/// Construct a new FormatUnsupportedException
		///</summary>
		/// <param name="message">An error message that contains detailed information about the exception</param>
		/// <param name="innerException">Specifies next inner exception</param>
		public FormatUnsupportedException (String message, Exception innerException) : base (message, innerException)
		{
		}

	}
}
