/*
 * Converts frames to and from a big-endian wire format: a 12-byte header followed by the payload.
 * The first header word packs the total length in its top 20 bits and the code in its low 12 bits.
 * The next two words hold the sequence number and the request number.
 */
using System;

namespace BottleClient
{
	public class FrameCodec
	{
		/// <summary>
		/// Also used as the shift width for the length field.
		/// </summary>
		const int FIXED_LENGTH= 12;
	    public const int MAX_LENGTH= 1*1024*1024-1;

		public FrameCodec()
		{
		}

		public byte[] Encode(Frame frame)
		{
			if (frame == null)
				throw new ArgumentNullException();
			if (frame.payload.Length+FIXED_LENGTH > MAX_LENGTH)
				throw new ArgumentException("frame payload too long");
			int length= frame.payload.Length+FIXED_LENGTH;
			byte[] buf= new byte[length];
			// Example: a 4-byte payload with code 5 gives length 16 and header 16<<12|5, written
			// as bytes 00 01 00 05. Decode keeps only 12 bits of code, so codes must lie in 0 to
			// 4095 to round-trip.
			PutInt(buf, 0, (length<<FIXED_LENGTH)|frame.code);
			PutInt(buf, 4, frame.sequenceNo);
			PutInt(buf, 8, frame.requestNo);
			Array.Copy(frame.payload, 0, buf, FIXED_LENGTH, frame.payload.Length);
			return buf;
		}

		/// <summary>
		/// True once the first length bytes hold at least one whole frame, as declared by its
		/// header.
		/// </summary>
		public bool CanDecode(byte[] buf, int length)
		{
			if (length < FIXED_LENGTH)
				return false;
			int header= GetInt(buf, 0);
			int frameLength= (header>>FIXED_LENGTH)&MAX_LENGTH;
			return frameLength <= length;
		}

		public Frame Decode(byte[] buf, int length, out int read)
		{
			if (length < FIXED_LENGTH)
			{
				read= 0;
				return null;
			}
			int header= GetInt(buf, 0);
			int frameLength= (header>>FIXED_LENGTH)&MAX_LENGTH;
			int code= header&0xFFF;
			int sequenceNo= GetInt(buf, 4);
			int requestNo= GetInt(buf, 8);
			byte[] payload= new byte[frameLength-FIXED_LENGTH];
			Array.Copy(buf, FIXED_LENGTH, payload, 0, frameLength-FIXED_LENGTH);
			read= frameLength;
			return new Frame(code, sequenceNo, requestNo, payload);
		}

		private void PutInt(byte[] buf, int offset, int i)
		{
			buf[offset]= (byte)(i>>24 & 0xFF);
			buf[offset+1]= (byte)(i>>16 & 0xFF);
			buf[offset+2]= (byte)(i>>8 & 0xFF);
			buf[offset+3]= (byte)(i & 0xFF);
		}

		private int GetInt(byte[] buf, int offset)
		{
			return (buf[offset]<<24)|(buf[offset+1]<<16)|(buf[offset+2]<<8)|buf[offset+3];
		}
	}
}
