/*
 * Holds a 32-byte packet header and converts it to and from bytes, with the two 4-byte integers in
 * big-endian order. GetByteHeader writes the fields in a fixed order into a new array of
 * HeaderInfo.base_header_size bytes, so that size must be at least 32. SetHeader reads the same
 * order back from the start of a buffer. The flags byte holds four 2-bit fields, written with the
 * set_ methods and read with the is_ methods.
 */
using UnityEngine;

namespace BraviVik.SAM {
public class PacketHeader {
	/*	0~1 : prefix
		2 : Header version
		3 : Flags
		4 : Parity
		5 : Sequence
		6~7 : Reserved
		8~11 : User value
		12~15 : Data size
		16~31 : AES IV [ 128bit ]
		Packet size = 32 Bytes */
	public byte		prefix0;
	public byte		prefix1;
	public byte		version;
	public byte		flags;
	public byte		parity;
	public byte		seq_id;
	public byte		reserved0;	//Not use
	public byte		reserved1;	//Not use
	public uint		user_val;
	public uint		dataSize;
	/// <summary>
	/// Both conversions copy exactly 16 bytes through this array, so it must keep at least that
	/// length.
	/// </summary>
	public byte[] 	aes_iv = new byte[16];
	

	//Default Constructor
	//AES_IV is default 16 Count byte
	public PacketHeader(){}
	
	//class to byte[] Conversion method
	public byte[] GetByteHeader() {
		
		byte[]	headerblock = new byte[(int)HeaderInfo.base_header_size];
		int position = 0;
		
		headerblock[position++] = prefix0;
		headerblock[position++] = prefix1;
		headerblock[position++]	= version;
		headerblock[position++]	= flags;
		headerblock[position++]	= parity;
		headerblock[position++]	= seq_id;
		headerblock[position++] = reserved0;	//Not use
		headerblock[position++] = reserved1;	//Not use
		// Most significant byte first: user_val 0x01020304 becomes bytes 01 02 03 04.
		headerblock[position++]	= (byte)((user_val >> 24) & 0xFF);
		headerblock[position++]	= (byte)((user_val >> 16) & 0xFF);
		headerblock[position++]	= (byte)((user_val >> 8) & 0xFF);
		headerblock[position++]	= (byte)((user_val >> 0) & 0xFF);
		headerblock[position++]	= (byte)((dataSize >> 24) & 0xFF);
		headerblock[position++]	= (byte)((dataSize >> 16) & 0xFF);
		headerblock[position++]	= (byte)((dataSize >> 8) & 0xFF);
		headerblock[position++]	= (byte)((dataSize >> 0) & 0xFF);

		for (int i = 0; i < 16; i++) {
			headerblock[position++] = aes_iv[i];
		}
		return headerblock;
	}
	
	//byte[] to class Conversion method
	public void SetHeader(byte[] response) {
		int pos = 0;

		prefix0       = response[pos++];
		prefix1       = response[pos++];
		version       = response[pos++];
		flags     	  = response[pos++];
		parity      = response[pos++];
		seq_id    = response[pos++];
		reserved0 	  = response[pos++];
		reserved1 = response[pos++];
		// Rebuilds each big-endian value from four bytes. A buffer shorter than 32 bytes throws
		// IndexOutOfRangeException.
		user_val =  (uint)((response[pos++] << 24) & 0xFF000000)
				  + (uint)((response[pos++] << 16) & 0x00FF0000)
			      + (uint)((response[pos++] << 8) & 0x0000FF00)
			      + (uint)((response[pos++]) & 0x000000FF);
		dataSize =  (uint)((response[pos++] << 24) & 0xFF000000)
				  + (uint)((response[pos++] << 16) & 0x00FF0000)
			      + (uint)((response[pos++] << 8) & 0x0000FF00)
			      + (uint)((response[pos++]) & 0x000000FF);

		for (int cnt = 0; cnt < 16; cnt++) {
			// Overwrites the existing aes_iv array in place rather than replacing it.
			aes_iv[cnt] = response[pos++];
		}
	} 

	//Flags Á¦¾î method
	public void set_type(byte fvalue)
	{
		// Each set_ method ORs bits in, so it never clears bits already set: set_type(1) then
		// set_type(2) reads back as 3. Larger inputs are masked, so set_type(5) stores 1.
		flags |= (byte)((byte)(fvalue << 6) & 0xC0);
	}
	public void set_compress(byte fvalue)
	{
		flags |= (byte)((byte)(fvalue << 4) & 0x30);
	}
	public void set_encrypt(byte fvalue)
	{
		flags |= (byte)((byte)(fvalue << 2) & 0x0C);
	}
	public void set_userflag(byte fvalue)
	{
		flags |= (byte)(fvalue & 0x03);
	}

	//Flags Request method
	public byte is_Type()
	{
		// With flags 0xC5, is_Type gives 3, is_compress 0, is_encrypt 1 and is_userflag 1.
		return (byte)((flags & 0xC0)>>6);
	}
	public byte is_compress()
	{
		return (byte)((flags & 0x30)>>4);
	}
	public byte is_encrypt()
	{
		return (byte)((flags & 0x0C)>>2);
	}
	public byte is_userflag()
	{
		return (byte)(flags & 0x03);
	}
}

}
