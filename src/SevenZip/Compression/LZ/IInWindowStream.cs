/*
 * Contract for a stream-backed input window that can set and init a stream, read bytes by index,
 * measure match lengths and release the stream.
 */
using System;
using System.IO;

namespace SevenZip.Compression.LZ
{
	interface IInWindowStream
	{
		void SetStream(System.IO.Stream inStream);
		void Init();
		void ReleaseStream();
		Byte GetIndexByte(Int32 index);
		UInt32 GetMatchLen(Int32 index, UInt32 distance, UInt32 limit);
		UInt32 GetNumAvailableBytes();
	}
}
