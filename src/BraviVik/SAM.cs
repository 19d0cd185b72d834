using UnityEngine;

using JsonFx.Json;
using ICSharpCode.SharpZipLib.GZip;
using BraviVik.SAM;

namespace BraviVik
{
	/// <summary>
	/// SAM packet codec: 32-byte PacketHeader, then the body. The body is the UTF-8 JSON, gzipped where the
	/// compress bits say Gzip, then XOR- or AES-CBC-encrypted where the encrypt bits say so (AES IV = header
	/// aes_iv). parity is the XOR of the body bytes as sent. Named SAMCodec because the namespace BraviVik.SAM
	/// already takes the name SAM.
	/// </summary>
	public class SAMCodec
	{
		public const byte PREFIX0 = 0x52;
		public const byte PREFIX1 = 0x56;
		public const byte VERSION = 1;

		public string aes_key;
		public string xor_key;

		public SAMCodec () {}

		public SAMCodec (string _aes_key, string _xor_key) {
			aes_key = _aes_key;
			xor_key = _xor_key;
		}

		/// <summary>
		/// data: a string is the JSON text itself, any other object is serialized.
		/// </summary>
		public byte[] Encode (object data, ZipType zip, EncType enc, byte seq_id) {
			string json = (data is string) ? (string)data : JsonWriter.Serialize (data);
			byte[] body = System.Text.Encoding.UTF8.GetBytes (json);
			PacketHeader header = new PacketHeader ();
			header.prefix0 = PREFIX0;
			header.prefix1 = PREFIX1;
			header.version = VERSION;
			header.seq_id = seq_id;
			header.set_type ((byte)StreamType.TYPE_JSON);
			header.set_compress ((byte)zip);
			header.set_encrypt ((byte)enc);

			if (zip == ZipType.Gzip) {
				System.IO.MemoryStream ms = new System.IO.MemoryStream ();
				using (GZipOutputStream gz = new GZipOutputStream (ms)) {
					gz.Write (body, 0, body.Length);
				}
				body = ms.ToArray ();
			}
			if (enc == EncType.Xor) {
				body = Xor (body);
			} else if (enc == EncType.Aes) {
				System.Security.Cryptography.RandomNumberGenerator.Fill (header.aes_iv);
				body = Aes ().EncryptCbc (body, header.aes_iv);
			}

			header.dataSize = (uint)body.Length;
			header.parity = Parity (body, 0);
			byte[] packet = new byte[(int)HeaderInfo.base_header_size + body.Length];
			header.GetByteHeader ().CopyTo (packet, 0);
			body.CopyTo (packet, (int)HeaderInfo.base_header_size);
			return packet;
		}

		/// <summary>
		/// The JSON text of the packet, or null when it is refused: short, wrong prefix, dataSize not the body
		/// length, parity wrong, or a body that does not decrypt or unzip.
		/// </summary>
		public string Decode (byte[] packet, out PacketHeader header) {
			header = null;
			int size = (int)HeaderInfo.base_header_size;
			if (packet == null || packet.Length < size)
				return null;
			header = new PacketHeader ();
			header.SetHeader (packet);
			if (header.prefix0 != PREFIX0 || header.prefix1 != PREFIX1 || header.dataSize != packet.Length - size ||
			    header.parity != Parity (packet, size))
				return null;

			byte[] body = new byte[packet.Length - size];
			System.Array.Copy (packet, size, body, 0, body.Length);
			try {
				if (header.is_encrypt () == (byte)EncType.Xor) {
					body = Xor (body);
				} else if (header.is_encrypt () == (byte)EncType.Aes) {
					body = Aes ().DecryptCbc (body, header.aes_iv);
				}
				if (header.is_compress () == (byte)ZipType.Gzip) {
					System.IO.MemoryStream ms = new System.IO.MemoryStream ();
					using (GZipInputStream gz = new GZipInputStream (new System.IO.MemoryStream (body))) {
						gz.CopyTo (ms);
					}
					body = ms.ToArray ();
				}
			} catch (System.Exception e) {
				Debug.Log ("SAM decode error : " + e.Message);
				return null;
			}
			return System.Text.Encoding.UTF8.GetString (body);
		}

		private static byte Parity (byte[] bytes, int start) {
			byte parity = 0;
			for (int i = start; i < bytes.Length; i++)
				parity ^= bytes[i];
			return parity;
		}

		private byte[] Xor (byte[] body) {
			byte[] key = System.Text.Encoding.UTF8.GetBytes (xor_key);
			byte[] result = new byte[body.Length];
			for (int i = 0; i < body.Length; i++)
				result[i] = (byte)(body[i] ^ key[i % key.Length]);
			return result;
		}

		private System.Security.Cryptography.Aes Aes () {
			System.Security.Cryptography.Aes aes = System.Security.Cryptography.Aes.Create ();
			aes.Key = System.Text.Encoding.UTF8.GetBytes (aes_key);
			return aes;
		}
	}
}
