// Stand-in for the CLZF2 compression library: hands the work to System.IO.Compression.
using System.IO;
using System.IO.Compression;

public static class CLZF2
{
	public static byte[] Compress(byte[] input)
	{
		MemoryStream output = new MemoryStream();
		// Writes raw Deflate, not the real CLZF2's LZF format.
		using (DeflateStream deflate = new DeflateStream(output, CompressionLevel.Fastest))
			deflate.Write(input, 0, input.Length);
		return output.ToArray();
	}

	public static byte[] Decompress(byte[] input)
	{
		MemoryStream output = new MemoryStream();
		using (DeflateStream inflate = new DeflateStream(new MemoryStream(input), CompressionMode.Decompress))
			inflate.CopyTo(output);
		return output.ToArray();
	}
}
