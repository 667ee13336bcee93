/*
 * Extracts one uploaded file from a multipart form body. The whole stream is read into bytes and
 * decoded to text, which is used to find the boundary line, the first Content-Type header and the
 * first quoted filename. The raw bytes between the blank line after that header and the next CRLF
 * plus boundary are then copied out. Parsing runs in the constructor, so callers read the
 * properties afterwards. Success stays false when any step fails to match, though ContentType and
 * Filename may already be set.
 */
namespace IXLAVO.Util
{
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;

    public class MultipartParser
    {
        public MultipartParser(Stream stream)
        {
            Parse(stream, Encoding.UTF8);
        }

        public MultipartParser(Stream stream, Encoding encoding)
        {
            Parse(stream, encoding);
        }

        private void Parse(Stream stream, Encoding encoding)
        {
            Success = false;

            // Read the stream into a byte array
            byte[] data = ToByteArray(stream);

            // Copy to a string for header parsing
            string content = encoding.GetString(data);

            // The first line should contain the delimiter
            int delimiterEndIndex = content.IndexOf("\r\n");

            // A body with no CRLF has no boundary line, so nothing is parsed.
            if (delimiterEndIndex < 0)
            {
                return;
            }

            // The delimiter is the whole first line, including its leading dashes, e.g. "--abc"
            // for a body starting "--abc\r\n".
            string delimiter = content.Substring(0, content.IndexOf("\r\n"));

            // Lookarounds keep only the values. The first pattern takes the rest of a Content-Type
            // line that is directly followed by a blank line, and the second takes the text
            // between the quotes after filename=. Only the first match of each in the body is
            // used.
            Regex contentTypeRegex = new Regex(@"(?<=Content\-Type:)(.*?)(?=\r\n\r\n)");
            Regex fileNameRegex = new Regex("(?<=filename=\")(.*?)(?=\")");

            var contentTypeMatch = contentTypeRegex.Match(content);
            var fileNameMatch = fileNameRegex.Match(content);

            // Look for Content-Type
            if (!contentTypeMatch.Success)
            {
                return;
            }

            // Look for filename
            if (!fileNameMatch.Success)
            {
                return;
            }

            this.ContentType = contentTypeMatch.Value.Trim();
            this.Filename = fileNameMatch.Value.Trim();

            // Look for file
            int startIndex = encoding.GetByteCount(content.Substring(0, contentTypeMatch.Index + contentTypeMatch.Length + "\r\n\r\n".Length));

            // Get the end boundary
            byte[] endBoundary = encoding.GetBytes("\r\n" + delimiter);

            // Look for the end boundary
            int endIndex = IndexOf(data, endBoundary, startIndex);

            // Without a closing boundary after the headers the part's length is unknown, so
            // Success stays false.
            if (endIndex < 0)
            {
                return;
            }

            // startIndex is the byte offset just past the blank line that ends the part headers,
            // found by re-encoding the text prefix so multibyte characters before it count as
            // bytes; the length excludes the CRLF in front of the closing boundary.
            int fileSize = endIndex - startIndex;

            byte[] fileData = new byte[fileSize];

            System.Buffer.BlockCopy(data, startIndex, fileData, 0, fileSize);

            this.FileContents = fileData;
            this.Success = true;
            return;
        }

        /// <summary>
        /// Returns the first position at or after startIndex where the whole byte pattern occurs,
        /// or -1. Array.IndexOf jumps to each candidate first byte, then bytes are compared one at
        /// a time until the pattern is complete.
        /// </summary>
        private int IndexOf(byte[] searchWithin, byte[] serachFor, int startIndex)
        {
            int index = 0;
            var startPos = System.Array.IndexOf(searchWithin, serachFor[0], startIndex);

            if (startPos != -1)
            {
                while (startPos + index < searchWithin.Length)
                {
                    if (searchWithin[startPos + index] == serachFor[index])
                    {
                        index++;
                        if (index == serachFor.Length)
                            return startPos;
                    }
                    else
                    {
                        // On a mismatch the search for the first byte resumes at the byte that
                        // failed, and the match count restarts at zero.
                        startPos = System.Array.IndexOf<byte>(searchWithin, serachFor[0], startPos + index);
                        if (startPos == -1)
                            return -1;
                        index = 0;
                    }
                }
            }

            return -1;
        }

        private byte[] ToByteArray(Stream stream)
        {
            // Reads in 32 KB chunks until Read returns zero; the stream is not rewound first, so
            // reading starts at its current position.
            byte[] buffer = new byte[32768];
            using (MemoryStream ms = new MemoryStream())
            {
                while (true)
                {
                    int read = stream.Read(buffer, 0, buffer.Length);
                    if (read <= 0)
                        return ms.ToArray();
                    ms.Write(buffer, 0, read);
                }
            }
        }

        public bool Success { get; private set; } = false;
        public string ContentType { get; private set; }
        public string Filename { get; private set; }
        public byte[] FileContents { get; private set; }
        public string ContentRange { get; set; }
    }
}
