/*
 * Reads big-endian binary values from a file under Content/resources, one byte at a time, through
 * a BinaryReader over the StreamReader's underlying stream.
 */
using System;
using System.IO;
using com.alrania.engine.adapters;

namespace GameEngine2D.AdapterImpls
{
	internal class StreamImpl : com.alrania.engine.adapters.Stream
	{
		private StreamReader file;
		
		private BinaryReader baseStream;
		
		/// <summary>
		/// Errors opening the file are passed on to the caller.
		/// </summary>
		public unsafe  StreamImpl(string filename)
		{
			
			Console.WriteLine ("StreamImpl: {0} ", filename);
			
			file = new StreamReader("Content/resources/" + filename);
			baseStream = new BinaryReader(file.BaseStream);
		}
	
		public unsafe int readInt()
		{
			
			int val1 = baseStream.ReadByte();
			int val2 = baseStream.ReadByte();
			int val3 = baseStream.ReadByte();
			int val4 = baseStream.ReadByte();
			
			
			// The first byte read is the most significant, so bytes 00 00 01 02 give 258.
			return (val4 | (val3 << 8) |
				(val2 << 16) | (val1 << 24));
		}
	
		public unsafe float readFloat()
		{
			
			int val1 = baseStream.ReadByte();
			int val2 = baseStream.ReadByte();
			int val3 = baseStream.ReadByte();
			int val4 = baseStream.ReadByte();
			
			int val =(val4 | (val3 << 8) |
				(val2 << 16) | (val1 << 24));
			
			// Reinterprets the same 32 bits as an IEEE float, so bytes 3F 80 00 00 give 1.0.
			return *(((float*)&val));
		}

		public string readString()
		{
			int val1 = baseStream.ReadByte();
			int val2 = baseStream.ReadByte();
			
			// A two-byte big-endian length comes first, then that many single bytes, each widened
			// to one char.
			int numChars = (val2 | (val1 << 8));
			char[] array = new char[numChars];
			
			for (int i = 0; i < numChars; i++)
			{
				array[i] = (char) baseStream.ReadByte();
			}
			return new string(array);
		}

		public void close()
		{
			// Closing the BinaryReader also closes the underlying file stream.
			baseStream.Close();
		}
	
		public string getName()
		{
			return "";
		}
	
		
	}
}
