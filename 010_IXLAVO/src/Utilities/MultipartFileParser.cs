/*
 * Reads a whole stream into memory and extracts a single file part from a multipart body. The
 * delimiter is the text before the first occurrence of a separator resolved from ErrorMessages.
 * The content type and filename come from two resolved regular expressions. The file bytes run
 * from just past the content-type match to the next occurrence of separator plus delimiter.
 * Headers are searched in the decoded string, but the bytes are cut from the raw buffer, so
 * character offsets are converted to byte offsets with the same encoding. Success is set only when
 * both matches are found and the end marker is located; otherwise the other properties stay unset.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Utilities;

public class MultipartFileParser
{
    private bool _success;
    private string _contentType;
    private string _filename;
    private byte[] _fileContents;
    private string _contentRange;

    /// <summary>
    /// Uses UTF-8 to decode headers and to convert offsets.
    /// </summary>
    public MultipartFileParser(Stream stream)
    {
        Parse(stream, Encoding.UTF8);
    }

    public MultipartFileParser(Stream stream, Encoding encoding)
    {
        Parse(stream, encoding);
    }

    private void Parse(Stream stream, Encoding encoding)
    {
        Success = false;

        // Read the stream into a byte array
        byte[] buffer = ReadFully(stream);

        // Copy to a string for header parsing
        string content = encoding.GetString(buffer);

        // The first line should contain the delimiter
        if (content.IndexOf(ErrorMessages.Resolve(4087)) > -1)
        {
            // Get the delimiter
            string delimiter = content.Substring(0, content.IndexOf(ErrorMessages.Resolve(4087)));

            // look for Content-Type
            Regex re = new Regex(ErrorMessages.Resolve(12821));
            Match contentTypeMatch = re.Match(content);

            // Look for filename
            re = new Regex(ErrorMessages.Resolve(12894));
            Match filenameMatch = re.Match(content);

            // Did we find the required values?
            if (contentTypeMatch.Success)
            {
                if (filenameMatch.Success)
                {
                    // Set properties
                    ContentType = contentTypeMatch.Value.Trim();
                    Filename = filenameMatch.Value.Trim();

                    // Get the start & end indexes of the file contents
                    int charIndex = contentTypeMatch.Index + contentTypeMatch.Length + ErrorMessages.Resolve(12951).Length;
                    // Counting the bytes of the character prefix turns a character offset into a
                    // byte offset. For example, 10 characters in UTF-8 that include one two-byte
                    // character give a start of 11. Math.Min keeps Substring within the string.
                    int startIndex = encoding.GetByteCount(content.Substring(0, Math.Min(charIndex, content.Length)));

                    byte[] delimiterBytes = encoding.GetBytes(ErrorMessages.Resolve(4087) + delimiter);
                    // The search is skipped when the start lies past the end of the buffer, and
                    // endIndex becomes -1, which leaves Success false.
                    int endIndex = startIndex <= buffer.Length ? IndexOf(buffer, delimiterBytes, startIndex) : -1;
                    if (endIndex >= startIndex)
                    {
                        // The length excludes the separator-plus-delimiter marker, so the file
                        // bytes end just before it.
                        int contentLength = endIndex - startIndex;
                        byte[] buffer1 = new byte[contentLength];
                        Buffer.BlockCopy(buffer, startIndex, buffer1, 0, contentLength);
                        this.FileContents = buffer1;
                        // Indicate success
                        Success = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Byte search that returns the first position at or after startIndex where all of searchFor
    /// appears, or -1. It jumps between occurrences of the first byte and compares the rest byte by
    /// byte.
    /// </summary>
    private int IndexOf(byte[] searchWithin, byte[] searchFor, int startIndex)
    {
        int i = 0;
        int index = Array.IndexOf(searchWithin, searchFor[0], startIndex);
        if (index != -1)
        {
            // If a partial match runs off the end of searchWithin, the loop ends and -1 is
            // returned.
            while ((index + i) < searchWithin.Length)
            {
                if (searchWithin[index + i] == searchFor[i])
                {
                    i++;
                    if (i == searchFor.Length)
                    {
                        return index;
                    }
                }
                else
                {
                    // On a mismatch, the search resumes at the next occurrence of the first byte
                    // from the mismatch position, and the comparison restarts.
                    index = Array.IndexOf(searchWithin, searchFor[0], index + i);
                    if (index == -1)
                    {
                        return -1;
                    }
                    i = 0;
                }
            }
        }
        return -1;
    }

    private byte[] ReadFully(Stream input)
    {
        // Chunks of 32 KB are copied into a MemoryStream until the stream is exhausted.
        byte[] buffer = new byte[32768]; // 32k
        using (MemoryStream ms = new MemoryStream())
        {
            while (true)
            {
                int bytesRead = input.Read(buffer, 0, buffer.Length);
                // A Read result of 0 marks the end of the stream, and the accumulated bytes are
                // returned as one array.
                if (bytesRead <= 0)
                    return ms.ToArray();

                ms.Write(buffer, 0, bytesRead);
            }
        }
    }
    public bool Success
    {
        get { return _success; }
        private set { _success = value; }
    }

    public string ContentType
    {
        get { return _contentType; }
        private set { _contentType = value; }
    }

    public string Filename
    {
        get { return _filename; }
        private set { _filename = value; }
    }

    public byte[] FileContents
    {
        get { return _fileContents; }
        private set { _fileContents = value; }
    }
    /// <summary>
    /// Publicly settable and never assigned by parsing.
    /// </summary>
    public string ContentRange
    {
        get { return _contentRange; }
        set { _contentRange = value; }
    }
}
