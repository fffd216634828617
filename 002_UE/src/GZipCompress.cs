using System;
using System.IO;
using System.IO.Compression;
using System.Text;

/// <summary>
/// 上传数据的压缩: UTF-8 text, gzip, then Base64 so it travels as a string. Decompress throws on text that
/// is not such a string (the callers catch it and read the text as plain).
/// </summary>
public static class GZipCompress
{
    public static string Compress(string text)
    {
        byte[] raw = Encoding.UTF8.GetBytes(text ?? string.Empty);
        using (MemoryStream output = new MemoryStream())
        {
            using (GZipStream gzip = new GZipStream(output, CompressionMode.Compress))
            {
                gzip.Write(raw, 0, raw.Length);
            }
            return Convert.ToBase64String(output.ToArray());
        }
    }

    public static string Decompress(string text)
    {
        byte[] packed = Convert.FromBase64String(text);
        using (MemoryStream input = new MemoryStream(packed))
        using (GZipStream gzip = new GZipStream(input, CompressionMode.Decompress))
        using (MemoryStream output = new MemoryStream())
        {
            gzip.CopyTo(output);
            return Encoding.UTF8.GetString(output.ToArray());
        }
    }
}
