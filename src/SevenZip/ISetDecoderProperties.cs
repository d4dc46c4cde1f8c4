/*
 * Lets a decoder be configured from a raw property byte array.
 */
namespace SevenZip
{
	public interface ISetDecoderProperties
	{
		void SetDecoderProperties(byte [] properties);
	}
}
