using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

namespace SyreVik.Localization {
	/// <summary>
	/// Reads UTF-8 text line by line; mOffset only moves forward.
	/// </summary>
	public class ByteReader {
		byte[] mBuffer;
		int mOffset = 0;
		
		public ByteReader(byte[] bytes) { mBuffer = bytes; }
		
		/// <summary>
		/// Wrap the specified Unity text asset, exposing .byte information.
		/// </summary>
		
		public ByteReader(TextAsset asset) { mBuffer = asset.bytes; }
		
		/// <summary>
		/// Whether the buffer has more content to go.
		/// </summary>
		
		public bool canRead { get { return (mBuffer != null && mOffset < mBuffer.Length); } }
		
		static string ReadLine (byte[] buffer, int start, int count)
		{		
			return Encoding.UTF8.GetString(buffer, start, count);			
		}

		public string ReadLine ()
		{
			// Bytes below 32 (CR, LF, tab) are skipped, so blank lines never come back, and null
			// marks the end. Example: "a=b\r\n\r\nc=d" yields "a=b", then "c=d", then null.
			int max = mBuffer.Length;
			
			// Skip empty characters
			while (mOffset < max && mBuffer[mOffset] < 32) ++mOffset;
			
			// Read the line
			int end = mOffset;
			
			if (end < max) for (; ; ++end)
			{
				if (end == max) break;
				int ch = mBuffer[end];
				if (ch == '\n' || ch == '\r') break;
			}
			else
			{
				mOffset = max;
				return null;
			}
			
			string line = ReadLine(mBuffer, mOffset, end - mOffset);
			mOffset = end;
			return line;
		}
		
		/// <summary>
		/// Returns a dictionary created from the buffer, assuming that it's a the text of a localization file.
		/// </summary>
		
		public Dictionary<string, string> ReadDictionary ()
		{
			Dictionary<string, string> dict = new Dictionary<string, string>();
			char[] separator = new char[] { '=' };
			
			while (canRead)
			{
				string line = ReadLine();
				if (line == null) break;
				// Leading spaces are kept, so " //x" is not treated as a comment.
				if (line.StartsWith("//")) continue;
				
				// Split the line by the equals sign
				string[] split = line.Split(separator, 2, System.StringSplitOptions.RemoveEmptyEntries);
				
				// Lines lacking "=" or with nothing on one side are dropped, and a repeated key
				// keeps the last value.
				if (split.Length == 2)
				{
					// trim whitespace from the keys and values
					string key = split[0].Trim();
					string val = split[1].Trim().Replace("\\n", "\n");
					
					// Assign the key and value
					dict[key] = val;
				}
			}
			return dict;
		}
	}
}
