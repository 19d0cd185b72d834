/*
 * Shared constants for SAM packets, read and written by SAMCodec: compression and encryption
 * kinds, flag masks and shifts, header size and stream types.
 */
namespace BraviVik.SAM
{
	/// <summary>
	/// 圧縮タイプ
	/// </summary>
	public enum ZipType
	{
		None = 0,
		Gzip = 1,
		Lzf = 2,
	}

	public enum EncType
	{
		None = 0,
		Xor  = 1,
		Aes  = 3
	}

	public enum Flag
	{
		/// <summary>
		/// Each mask pairs with the shift below it; for example JSON (3) shifted by 6 gives 0xC0.
		/// </summary>
		TYPE_MASK       = 0xc0,
		COMPRESS_MASK   = 0x30,
		ENCRYPT_MASK    = 0x0c,
		USERFLAG_MASK   = 0x03,
		
		TYPE_SHIFT      = 6,
		COMPRESS_SHIFT  = 4,
		ENCRYPT_SHIFT   = 2,
		USERFLAG_SHIFT  = 0,
	}

	public enum HeaderInfo
	{
		base_header_size = 32
	}

	public enum StreamType
	{
		TYPE_NONE   = 0,
		TYPE_BINARY = 1,
		TYPE_STRING = 2,
		TYPE_JSON   = 3
	}
}
