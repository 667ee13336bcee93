/*
 * Loads a byte table from an embedded resource once, then reads length-prefixed UTF-16 strings
 * from it by byte offset and interns each result.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using App.Networking;

namespace AutoUpdateInternal
{
  internal class StringTable
  {
    internal static readonly byte[] data;
    static StringTable()
    {
    if (data == null)
    {
      // The resource name is stored as Base64 and decoded to UTF-8 before the manifest lookup.
      String q = "SVIuQXV0b1VwZGF0ZSQ=";
      byte [] b = Convert.FromBase64String ( q );
      q = System.Text.Encoding.UTF8.GetString ( b, 0, b.Length );
      Stream stm = Assembly.GetExecutingAssembly().GetManifestResourceStream( q );
      data = PayloadDecoder.DecodeWithFallback( 97L, stm ); }
    }

    internal static string ReadString(int index)
    {
      int first = data[index];
      int count;
      // The prefix takes three forms. 0xxxxxxx is a one-byte count up to 127. 10xxxxxx plus one
      // byte gives a 14-bit count. 11xxxxxx plus three bytes gives a 30-bit count. The count is in
      // bytes, two per character. Example: the bytes 0x81 0x04 give 260 bytes, which is 130
      // characters starting two bytes on.
      if ((first & 0x80) == 0)
      {
        count = first;
        index += 1;
      }
      else if ((first & 0x40) == 0)
      {
        count = ((first & 0x7F) << 8) | data[index + 1];
        index += 2;
      }
      else
      {
        count = ((first & 0x3F) << 24) | (data[index + 1] << 16) | (data[index + 2] << 8) | data[index + 3];
        index += 4;
      }
      if (count < 1)
      {
        return String.Empty;
      }
      return String.Intern(Encoding.Unicode.GetString(data, index, count));
    }

}
}
