/*
 * Carries one HTTP message as raw bytes tagged with a request ID and converts it between tunnel
 * packets, a forwarded HttpWebRequest and a captured HttpWebResponse. An incoming request is
 * reassembled with FromPackets. ToHttpWebRequest then parses its request line and headers,
 * rewrites the path with the forwarding rules, builds the outgoing request and copies the body
 * that follows the blank line. The response travels back the other way: FromWebResponse serialises
 * the status line, headers and body into Data, and ToSkyPackets splits Data into packets that each
 * repeat the request ID line so the receiver can strip it again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Text;
using System.Text.RegularExpressions;

using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Skytunnel.Client.ClientFeatures
{
	public partial class HttpWebPacketWrapped
	{
		public string RequestID { get; set; }
		public byte[] Data { get; set; }

		/// <summary>
		/// Returns false with httpRequest left null when the path doesn't match
		/// UrlPathRegexReplaceFrom; otherwise it returns a configured request whose body, if a
		/// Content-Length was given, is already written.
		/// </summary>
		public bool ToHttpWebRequest(HttpWebForwardingRules forwardingRules, out HttpWebRequest httpRequest)
		{
			httpRequest = null;


			// use a memory stream and stream reader to read the data from the stream and parse the http request
			using (var memStream = new MemoryStream(Data))
			using (var reader = new StreamReader(memStream))
			{
				// read the first line and parse the http request method, path and version e.g. GET /somewhere/ HTTP/1.1
				int index = 0;
				string firstLine = reader.ReadLine();
				index = firstLine.Length;
				var firstLineParts = firstLine.Split(' ');

				string httpMethod = firstLineParts[0];
				string httpPath = firstLineParts[1];
				// Keeps only the text after the last slash, so "HTTP/1.1" becomes "1.1".
				string httpVersion = firstLineParts[2].Substring(firstLineParts[2].LastIndexOf('/') + 1);

				// apply the url rewrite
				var regex = new Regex(forwardingRules.UrlPathRegexReplaceFrom, RegexOptions.IgnoreCase);
				if (!regex.IsMatch(httpPath))
					return false;

				// read the http headers
				WebHeaderCollection headers = new WebHeaderCollection();
				string headerLine = reader.ReadLine();
				// Headers end at the first empty line or at the end of the data; ReadLine strips
				// both LF and CRLF endings.
				while (!string.IsNullOrEmpty(headerLine))
				{
					index += headerLine.Length + Encoding.UTF8.GetBytes("\r\n").Length;
					var semiColon = headerLine.IndexOf(':');
					// Takes the value from two characters past the colon, so "Accept: text/html"
					// gives the name "Accept" and the value "text/html".
					headers.Add(headerLine.Substring(0, semiColon), headerLine.Substring(semiColon + 2));
					headerLine = reader.ReadLine();
				}

				// the main part is to build a httpwebrequest object to make a request from the external site

				var proto = forwardingRules.UseHttps ? "https" : "http";
				var port = forwardingRules.UseHttps ? forwardingRules.TargetHttpsPort : forwardingRules.TargetHttpPort;

				string rewritenPath = regex.Replace(httpPath, forwardingRules.UrlPathRegexReplaceTo);
				string url = $"{proto}://{forwardingRules.TargetDomainName}:{port}{rewritenPath}";
				httpRequest = (HttpWebRequest)WebRequest.CreateHttp(url);
				Url = url;
				if (forwardingRules.SkipCertificateCheck)
				{
					httpRequest.ServerCertificateValidationCallback += delegate { return true; };
				}
				httpRequest.Method = httpMethod;
				WrapHeadersAndAssignToHttpWebRequest(httpRequest, headers);
				// Runs after the client's headers are copied, so an injected header replaces a
				// client header with the same name.
				AssignHttpHeadersFromRules(httpRequest, forwardingRules.InjectHttpHeaders);
				// Set last so the target host always replaces any Host header sent by the client.
				httpRequest.Host = $"{forwardingRules.TargetDomainName}:{port}";

				// handle the content body of the http request if the external site supports it
				if (httpRequest.ContentLength > 0L)
				{
					using (var streamWriter = httpRequest.GetRequestStream())
					{
						// The body is cut from the raw Data rather than read through the reader,
						// because the StreamReader buffers ahead and decodes the bytes as text.
						int bodyStart = FindBodyStart(Data);
						streamWriter.Write(Data, bodyStart, Data.Length - bodyStart);
					}
				}

				httpRequest.AllowAutoRedirect = false;

				return true;
			}
		}

		/// <summary>
		/// Returns the index just past the first blank line and accepts either LF LF or LF CR LF.
		/// For "Host: x\r\n\r\nab", the LF after x is followed by CR LF, so the result is the index
		/// of 'a'. Without a blank line it returns data.Length, which leaves an empty body.
		/// </summary>
		private static int FindBodyStart(byte[] data)
		{
			for (int i = 0; i < data.Length; i++)
			{
				if (data[i] != 10) continue;
				if (i + 1 < data.Length && data[i + 1] == 10) return i + 2;
				if (i + 2 < data.Length && data[i + 1] == 13 && data[i + 2] == 10) return i + 3;
			}
			return data.Length;
		}

		/// <summary>
		/// HttpWebRequest won't accept restricted headers through its Headers indexer, so those are
		/// routed to their typed properties and all others go through the indexer. Connection is
		/// dropped, and Keep-Alive turns KeepAlive on whatever its value.
		/// </summary>
		private void WrapHeadersAndAssignToHttpWebRequest(HttpWebRequest request, WebHeaderCollection webHeaderCollection)
		{
			foreach (var k in webHeaderCollection.AllKeys)
			{
				switch (k)
				{
					case "Accept":
						request.Accept = webHeaderCollection[k];
						break;
					case "Connection":
						break;
					case "Content-Length":
						request.ContentLength = Int64.Parse(webHeaderCollection[k]);
						break;
					case "Content-Type":
						request.ContentType = webHeaderCollection[k];
						break;
					case "Date":
						// DateTime.Parse throws on a date it can't parse, and that exception
						// leaves ToHttpWebRequest.
						request.Date = DateTime.Parse(webHeaderCollection[k]);
						break;
					case "Expect":
						// HttpWebRequest rejects "100-continue" in Expect, so that value is
						// replaced by an empty string.
						request.Expect = webHeaderCollection[k] == "100-continue" ? "" : webHeaderCollection[k];
						break;
					case "Host":
						request.Host = webHeaderCollection[k];
						break;
					case "If-Modified-Since":
						request.IfModifiedSince = DateTime.Parse(webHeaderCollection[k]);
						break;
					case "Keep-Alive":
						request.KeepAlive = true;
						break;
					case "Referer":
						request.Referer = webHeaderCollection[k];
						break;
					case "Transfer-Encoding":
						request.TransferEncoding = webHeaderCollection[k];
						break;
					case "User-Agent":
						request.UserAgent = webHeaderCollection[k];
						break;
					default:
						request.Headers[k] = webHeaderCollection[k];
						break;
				}
			}
		}

		private void AssignHttpHeadersFromRules(HttpWebRequest request, Dictionary<string, string> injectHttpHeaders)
		{
			foreach (var k in injectHttpHeaders.Keys)
			{
				request.Headers.Set(k, injectHttpHeaders[k]);
			}
		}

		/// <summary>
		/// Each packet is "RequestID: &lt;id&gt;\r\n" followed by as much data as still fits in the
		/// buffer. With the default limit of 65515 the buffer is 65495 bytes. Empty Data yields an
		/// empty list.
		/// </summary>
		public List<SkytunnelPacket> ToSkyPackets(HttpWebForwardingRules rules)
		{
			List<SkytunnelPacket> result = new List<SkytunnelPacket>();
			using (var memStream = new MemoryStream(this.Data))
			{
				// each packet carries the RequestID line followed by a chunk of the data
				var packetBuffer = new byte[rules.SkyPacketSizeLimit - 4 - 16];
				memStream.Position = 0;
				byte[] requestIdBin = Encoding.UTF8.GetBytes($"RequestID: {RequestID}\r\n");
				memStream.Position = 0;
				while (memStream.Position < memStream.Length)
				{
					Buffer.BlockCopy(requestIdBin, 0, packetBuffer, 0, requestIdBin.Length);
					// The last read may return fewer bytes than requested, so usedLength trims the
					// copied packet to what was actually filled.
					int usedLength = memStream.Read(packetBuffer, requestIdBin.Length, packetBuffer.Length - requestIdBin.Length) + requestIdBin.Length;
					var innerPacketBuffer = new byte[usedLength];
					Buffer.BlockCopy(packetBuffer, 0, innerPacketBuffer, 0, usedLength);
					result.Add(new SkytunnelPacket(SKY_PACKET_PAYLOAD_T.SKY_PACKET_PAYLOAD_HTTP, innerPacketBuffer, true));

				}
			}
			return result;
		}

		/// <summary>
		/// Payloads are concatenated in enumeration order, so the packets must be supplied in
		/// sequence.
		/// </summary>
		public static HttpWebPacketWrapped FromPackets(IEnumerable<SkytunnelPacket> packetQueue, string requestId)
		{
			HttpWebPacketWrapped returnHttpPacket = new HttpWebPacketWrapped() { RequestID = requestId };
			using (var memStream = new MemoryStream())
			{
				foreach (var packet in packetQueue)
				{
					// find the index offset of the first line return to strip off the RequestID
					var offset = Array.IndexOf<byte>(packet.PayloadData, 10) + 1;
					memStream.Write(packet.PayloadData, offset, packet.PayloadData.Length - offset);
				}

				// get the whole data contents and stash it in the return object
				returnHttpPacket.Data = memStream.ToArray();
			}
			return returnHttpPacket;
		}

		/// <summary>
		/// The whole response body is buffered in memory before the wrapped packet is returned.
		/// </summary>
		public static HttpWebPacketWrapped FromWebResponse(HttpWebResponse response, string requestId)
		{
			HttpWebPacketWrapped returnHttpPacket = new HttpWebPacketWrapped() { RequestID = requestId, Url = response.ResponseUri?.ToString() };
			using (var memStream = new MemoryStream())
			using (var writer = new StreamWriter(memStream))
			{
				// generate the "first line" of the http response, p'log: "HTTP/1.1 200 OK"
				string firstLine = $"HTTP/{response.ProtocolVersion.ToString()} {(int)response.StatusCode} {response.StatusDescription}";
				// Lines end in LF only; ToHttpWebRequest's ReadLine and FindBodyStart both accept
				// that form.
				writer.Write(firstLine + "\n");

				// inject the http headers that are being received from the target externam endpoint
				bool chunked = false;
				foreach (string k in response.Headers.AllKeys)
				{
					// The body is read to its end and written unchunked, so Transfer-Encoding is
					// dropped and a Content-Length with the buffered size is written in its place.
					if (string.Equals(k, "Transfer-Encoding", StringComparison.OrdinalIgnoreCase))
					{
						chunked = true;
						continue;
					}
					writer.Write($"{k}: {response.Headers[k]}\n");
				}

				// write a empty line ending to the header section, then dump the response stream (could be an empty stream for responses with no content)
				using (var body = new MemoryStream())
				{
					response.GetResponseStream().CopyTo(body);
					if (chunked)
						writer.Write($"Content-Length: {body.Length}\n");
					writer.Write("\n");
					// The writer is flushed before the body bytes go straight into memStream;
					// otherwise buffered header text would land after the body.
					writer.Flush();
					body.WriteTo(memStream);
				}
				memStream.Flush();

				// at this point, the memory stream has the entire header block and the http response content, get the buffer from the 
				// memory stream and store it in the return object
				returnHttpPacket.Data = memStream.ToArray();
			}
			return returnHttpPacket;
		}

		public string ToText()
		{
			// useful in debugging, returns the entire http block as a string
			return "TEXT_PREFIX_PLACEHOLDER" + Encoding.UTF8.GetString(Data);
		}
	}
}
