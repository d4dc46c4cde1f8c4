namespace SevenZip
{
	using System;

	/// <summary>
	/// The exception that is thrown when an error in input stream occurs during decoding.
	/// </summary>
	class DataErrorException : System.ApplicationException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DataErrorException"/> class.
		/// </summary>
		public DataErrorException()
			: base("Data Error") { }
	}

	/// <summary>
	/// The exception that is thrown when the value of an argument is outside the allowable range.
	/// </summary>
	class InvalidParamException : System.ApplicationException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidParamException"/> class.
		/// </summary>
		public InvalidParamException()
			: base("Invalid Parameter") { }
	}
}
