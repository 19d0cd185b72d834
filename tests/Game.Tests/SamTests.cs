/*
 * Packets are round-tripped through SAMCodec as plain, Gzip with AES and XOR bodies. The tests
 * also check the 32-byte header before each body: prefix and version bytes, a flag byte, an XOR
 * parity of the body, the sequence id and a big-endian body size. Codec() builds a codec with both
 * keys, and plain packets use the parameterless constructor. A packet with a changed prefix, size
 * or body byte must decode to null.
 */
using System.Text;
using BraviVik;
using BraviVik.SAM;
using JsonFx.Json;
using Xunit;

public class SamTests {
	const string AesKey = "0123456789abcdef";
	const string XorKey = "xorkey";
	static readonly string Json = "{\"cmd\":\"song_list\",\"names\":\"" + new string('a', 400) + "\"}";

	static SAMCodec Codec() { return new SAMCodec(AesKey, XorKey); }

	/// <summary>
	/// The body starts right after the 32-byte header.
	/// </summary>
	static byte[] Body(byte[] packet) { return packet[32..]; }

	// ---- the codec both ways, for each mode the client sends ----

	[Fact]
	public void Plain_RoundTripsAnObjectAsItsJson() {
		CtoS_FreeSongList req = new CtoS_FreeSongList();
		req.cmd = "free_song_list";
		byte[] packet = new SAMCodec().Encode(req, ZipType.None, EncType.None, 7);
		string json = new SAMCodec().Decode(packet, out PacketHeader header);
		Assert.Equal("free_song_list", JsonReader.Deserialize<CtoS_FreeSongList>(json).cmd);
		Assert.Equal(json, Encoding.UTF8.GetString(Body(packet)));
		Assert.Equal(7, header.seq_id);
	}

	[Fact]
	public void GzipAes_RoundTripsAndHidesAndShrinksTheJson() {
		byte[] packet = Codec().Encode(Json, ZipType.Gzip, EncType.Aes, 1);
		// The 400 repeated letters compress well, so the AES body is under half the JSON's length.
		Assert.True(Body(packet).Length < Json.Length / 2);
		Assert.DoesNotContain("song_list", Encoding.UTF8.GetString(Body(packet)));
		Assert.Equal(Json, Codec().Decode(packet, out PacketHeader header));
		Assert.Equal((byte)ZipType.Gzip, header.is_compress());
		Assert.Equal((byte)EncType.Aes, header.is_encrypt());
	}

	[Fact]
	public void GzipAes_UsesAFreshIvPerPacket() {
		// Bytes 16 to 31 must differ between two encodings of the same JSON with the same sequence
		// id.
		Assert.NotEqual(Codec().Encode(Json, ZipType.Gzip, EncType.Aes, 1)[16..32],
			Codec().Encode(Json, ZipType.Gzip, EncType.Aes, 1)[16..32]);
	}

	[Fact]
	public void Xor_RoundTripsAndHidesTheJson() {
		byte[] packet = Codec().Encode(Json, ZipType.None, EncType.Xor, 1);
		// XOR leaves the body the same length as the JSON.
		Assert.Equal(Json.Length, Body(packet).Length);
		Assert.DoesNotContain("song_list", Encoding.UTF8.GetString(Body(packet)));
		Assert.Equal(Json, Codec().Decode(packet, out PacketHeader header));
		Assert.Equal((byte)EncType.Xor, header.is_encrypt());
	}

	// ---- header bytes ----

	[Fact]
	public void Header_Is32BigEndianBytesWithFlagsSizeAndParity() {
		byte[] packet = Codec().Encode(Json, ZipType.Gzip, EncType.Aes, 9);
		byte[] body = Body(packet);
		byte parity = 0;
		foreach (byte b in body) parity ^= b;
		Assert.Equal(new byte[] { SAMCodec.PREFIX0, SAMCodec.PREFIX1, SAMCodec.VERSION }, packet[0..3]);
		// 0xC0 | 0x10 | 0x0C gives 0xDC.
		Assert.Equal(0xC0 | 0x10 | 0x0C, packet[3]);	// type JSON (3), compress Gzip (1), encrypt Aes (3)
		Assert.Equal(parity, packet[4]);
		Assert.Equal(9, packet[5]);
		// Bytes 12 to 15 hold the body length, most significant byte first.
		Assert.Equal(body.Length, (packet[12] << 24) | (packet[13] << 16) | (packet[14] << 8) | packet[15]);
	}

	// ---- damaged packets are refused ----

	[Theory]
	[InlineData("prefix")]
	[InlineData("size")]
	[InlineData("parity")]
	public void Decode_RefusesADamagedPacket(string damage) {
		byte[] packet = new SAMCodec().Encode(Json, ZipType.None, EncType.None, 1);
		if (damage == "prefix") packet[0] ^= 0xFF;
		if (damage == "size") packet[15] += 1;	// dataSize one more than the body
		// Byte 40 is the ninth body byte, so the parity stored in byte 4 no longer matches.
		if (damage == "parity") packet[40] ^= 0x01;
		Assert.Null(new SAMCodec().Decode(packet, out PacketHeader header));
	}
}
