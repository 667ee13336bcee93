/*
 * Computes SHA-256 digests of byte arrays and returns them as raw bytes, as a hyphen-separated hex
 * string, or as the digest bytes read as ASCII text. The string variant hashes the UTF-16
 * little-endian encoding of its input.
 */
namespace Utilities {
  public static class HashHelper2 {
    public static byte[] ComputeSha256(byte[] data) {
      System.Security.Cryptography.SHA256 sha = System.Security.Cryptography.SHA256.Create();
      try {
        return sha.ComputeHash(data);
      } finally {
        if (sha != null) {{
          ((System.IDisposable) sha).Dispose();
        }}
      }
    }
    public static string ComputeSha256AsciiString(byte[] data) {
      return System.Text.Encoding.ASCII.GetString(ComputeSha256(data));
    }
    public static string ComputeSha256Hex(byte[] data) {
      return System.BitConverter.ToString(ComputeSha256(data));
    }
    public static string ComputeSha256OfUnicode(string text) {
      return ComputeSha256AsciiString(System.Text.Encoding.Unicode.GetBytes(text));
    }
  }
}
