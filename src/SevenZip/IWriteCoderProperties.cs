/*
 * Lets a coder write its own properties to an output stream.
 */
using System.IO;

namespace SevenZip
{
	public interface IWriteCoderProperties
	{
		void WriteCoderProperties(System.IO.Stream outStream);
	}
}
