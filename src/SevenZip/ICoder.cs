using System;
using System.IO;

namespace SevenZip
{
	/// <summary>
	/// One interface serves both encoders and decoders, so the direction Code runs depends on the
	/// implementing class, not on its arguments.
	/// </summary>
	public interface ICoder
	{
		/// <summary>
		/// Encodes or Decodes streams.
		/// </summary>
		/// <param name="inStream">
		/// Input Data Stream. Must be readable.
		/// </param>
		/// <param name="outStream">
		/// Output Data Stream. Must be writeable.
		/// </param>
		/// <param name="inSize">
		/// Input Data Size. Must be specified or -1, if unknown;
		/// </param>
		/// <param name="outSize">
		/// Output Data Size. Must be specified or -1, if unknown.
		/// </param>
		/// <param name="progress">
		/// Callback progress reference.
		/// </param>
		/// <exception cref="System.ArgumentException">
		/// Thrown when <c>inStream</c> and/or <c>outStream</c> is <c>null</c>.
		/// </exception>
		void Code(System.IO.Stream inStream, System.IO.Stream outStream,
			Int64 inSize, Int64 outSize, ICodeProgress progress);
	};
}
