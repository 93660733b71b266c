using System.IO;
using System.IO.Compression;
using TWS_Constants;

namespace ZenvoTec.Utils
{
    /// <summary>
    /// Compression of the event server's messages (GZip).
    /// </summary>
    public static class CCompressionExtensions
    {
        public static byte[] Compress(this byte[] data, EZipType zipType)
        {
            using (MemoryStream output = new MemoryStream())
            {
                using (GZipStream zip = new GZipStream(output, CompressionMode.Compress, true))
                {
                    zip.Write(data, 0, data.Length);
                }
                return output.ToArray();
            }
        }

        public static byte[] DeCompress(this byte[] data, EZipType zipType)
        {
            using (MemoryStream input = new MemoryStream(data))
            using (GZipStream zip = new GZipStream(input, CompressionMode.Decompress))
            using (MemoryStream output = new MemoryStream())
            {
                zip.CopyTo(output);
                return output.ToArray();
            }
        }
    }
}
