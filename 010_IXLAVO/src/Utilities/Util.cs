/*
 * Gathers small helpers: a page list keyed by name, a weighted average over a sliding window, a
 * string wrapper with list conversions, attributes whose text goes through Translator when they
 * are built, substring search on StringBuilder, and an SSL/TLS wrapper around a NetworkStream. The
 * types share no fields with each other. SslConnection authenticates inside its constructor, so a
 * caller gets either a ready buffered stream or an exception. Its certificate callback and
 * Authenticate both read Settings, so Settings must be assigned before Authenticate runs.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml.XPath;

namespace Utilities
{
    /// <summary>
    /// Keeps pages in insertion order, with at most one position per name when entries are added
    /// only through AddOrReplacePage.
    /// </summary>
    public class PageCache
    {
        List<PageEntry> pages = new List<PageEntry>();

        /// <summary>
        /// Builds a new list on each call and keeps the order of existing pages. Every page whose
        /// name matches is replaced in place by the same new entry, and the entry is appended only
        /// when nothing matched.
        /// </summary>
        public void AddOrReplacePage(string pageName, string pageContent)
        {
            PageEntry entry = new PageEntry(pageName, pageContent);
            List<PageEntry> updated = new List<PageEntry>();
            bool replaced = false;
            using (List<PageEntry>.Enumerator enumerator = pages.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var page = enumerator.Current;
                    if (page.PageName != pageName) { updated.Add(page); }
                        else { updated.Add(entry); replaced = true; }
                }
            }
            if (!replaced) updated.Add(entry);
            // The field is swapped rather than changed in place. An enumeration already begun by
            // EnumeratePages keeps walking the old list instead of failing because the list was
            // modified.
            pages = updated;
        }

        public IEnumerable<PageEntry> EnumeratePages()
        {
            foreach (var page in pages) yield return page;
        }
    }

    /// <summary>
    /// Weights the newest sample highest: with n samples the weights run 1..n from oldest to
    /// newest, and weightTotal is n(n+1)/2 once the window is full.
    /// </summary>
    public class WindowedAverage
    {
        int windowSize;
        List<long> samples;
        long sum;
        long weightedSum;
        long weightTotal;

        public WindowedAverage(int windowSize)
        {
            this.windowSize = windowSize;
            samples = new List<long>();
            sum = weightedSum = weightTotal = 0;
        }

        public void AddSample(long sample)
        {
            int count = samples.Count;
            samples.Add(sample);
            // While the window is filling, the new sample takes the next weight, count + 1, and
            // the older weights stay as they are.
            if (count < windowSize)
            {
                weightedSum += (count + 1) * sample;
                sum += sample;
                weightTotal += count + 1;
            }
            else
            {
                // Once the window is full, the new sample gets weight count (the window size), and
                // subtracting the old sum lowers every older weight by one. This drops the oldest
                // to zero, so it can then be removed from sum and the list. With window 2 and
                // samples 10, 20 (50/3), adding 30 gives 50 + 60 - 30 = 80, which is 1*20 + 2*30.
                weightedSum += count * sample;
                weightedSum -= sum;
                sum += sample;
                long oldest = samples.First();
                sum -= oldest;
                samples.RemoveAt(0);
            }
        }

        /// <summary>
        /// Uses integer division, which truncates: 50/3 gives 16. It returns 0 before any sample,
        /// and always returns 0 when windowSize is 0, because weightTotal never grows then.
        /// </summary>
        public long GetWeightedAverage()
        {
            if (weightTotal == 0) return 0;
            return weightedSum / weightTotal;
        }
    }

    public class TextItem
    {
        string text;

        public TextItem()
        {
        }

        public TextItem(string text)
        {
            Text = text;
        }

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public override string ToString()
        {
            return Text;
        }

        /// <summary>
        /// Both conversions keep the order of the input and build a new list.
        /// </summary>
        static public List<String> ToTextList(IEnumerable<TextItem> items)
        {
            return items.Select(item => item.Text).ToList();
        }

        static public List<TextItem> FromTextList(IEnumerable<String> texts)
        {
            return texts.Select(value => new TextItem(value)).ToList();
        }
    }

    /// <summary>
    /// The translation happens in the attribute constructor, which runs when reflection reads the
    /// attribute, not once per type. The parameterless constructor leaves the base default text.
    /// </summary>
    public class LocalizedDisplayNameAttribute : DisplayNameAttribute
    {
        public LocalizedDisplayNameAttribute()
        {
        }

        public LocalizedDisplayNameAttribute(string displayName)
            : base(Translator.Translate(displayName))
        {
        }
    }

    public class LocalizedCategoryAttribute : CategoryAttribute
    {
        public LocalizedCategoryAttribute()
        {
        }

        public LocalizedCategoryAttribute(string category)
            : base(Translator.Translate(category))
        {
        }
    }

    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        public LocalizedDescriptionAttribute()
        {
        }

        public LocalizedDescriptionAttribute(string description): base(Translator.Translate(description))
        {
        }
    }

    public class RawDescriptionAttribute : DescriptionAttribute
    {
        public RawDescriptionAttribute()
        {
        }

        /// <summary>
        /// Unlike the other description attribute, this one passes its text through
        /// TranslateEncoded rather than Translate.
        /// </summary>
        public RawDescriptionAttribute(string description) : base(Translator.TranslateEncoded(description))
        {
        }
    }

    public class EntityNameAttribute : Attribute
    {
        public EntityNameAttribute()
        {
        }

        public EntityNameAttribute(string displayName, string pluralName)
        {
            DisplayName = Translator.Translate(displayName);
            PluralName = Translator.Translate(pluralName);
        }

        public string PluralName
        {
            get; private set;
        }

        public string DisplayName
        {
            get; private set;
        }
    }

    public static class StringBuilderExtensions
    {
        /// <summary>
        /// Compares from the last character of value back to the first and returns false as soon as
        /// one differs. An empty value always matches.
        /// </summary>
        public static bool HasPrefix(this StringBuilder builder, string value)
        {
            if (builder.Length < value.Length) return false;
            for (int i = value.Length - 1; i >= 0; --i)
                if (builder[i] != value[i])
                    return false;
            return true;
        }

        public static bool HasSuffix(this StringBuilder builder, string value)
        {
            int offset = builder.Length - value.Length;
            if (offset < 0) return false;
            for (int i = 0; i < value.Length; ++i)
                if (builder[i + offset] != value[i])
                    return false;
            return true;
        }

        /// <summary>
        /// Scans right to left. On a mismatch it moves left just far enough to line up the first
        /// occurrence in value of the character at position, or by the whole length if that
        /// character is absent. With builder "abcab" and value "ca", position 3 holds 'a', the
        /// shift is 1, and position 2 matches. Returns -1 when nothing matches, and builder.Length
        /// for an empty value.
        /// </summary>
        public static int FindLast(this StringBuilder builder, string value)
        {
            int position = builder.Length - value.Length;
            while (position >= 0)
            {
                int i;
                for (i = 0; i < value.Length; ++i)
                    if (builder[i + position] != value[i])
                        break;
                if (i == value.Length) return position;
                int shift = value.IndexOf(builder[position]);
                if (shift < 0) shift = value.Length;
                // A shift of zero would repeat the same position forever, so the code moves at
                // least one step.
                if (shift == 0) shift = 1;
                position -= shift;
            }
            return -1;
        }

        /// <summary>
        /// Scans left to right. Each shift lines up the last occurrence in value of the builder
        /// character under value's final slot. With builder "aabcd" and value "bcd", the character
        /// under the final slot at position 0 is 'b', so the shift is 3-1-0 = 2, and position 2
        /// matches. Returns 0 for an empty value.
        /// </summary>
        public static int FindFirst(this StringBuilder builder, string value)
        {
            int position = 0;
            while (position <= builder.Length - value.Length)
            {
                int i;
                for (i = 0; i < value.Length; ++i)
                    if (value[i] != builder[position + i])
                        break;
                if (i == value.Length) return position;
                int shift = value.Length - 1 - value.LastIndexOf(builder[position + value.Length - 1]);
                if (shift < 0) shift = value.Length;
                if (shift == 0) shift = 1;
                position += shift;
            }
            return -1;
        }
    }

    /// <summary>
    /// Wraps an existing NetworkStream in an authenticated SSL/TLS stream.
    /// </summary>
    public class SslConnection : IDisposable
    {
        private ConnectionSettings settings;
        protected SslStream sslStream;
        protected System.IO.BufferedStream bufferedStream;
        protected bool isConnected;

        /// <summary>
        /// Settings must be in place before Authenticate, since both the handshake and
        /// ValidateRemoteCertificate read it during the handshake.
        /// </summary>
        protected readonly object syncRoot = new SyncLock();

        public SslConnection(ConnectionSettings settings, NetworkStream networkStream, bool leaveInnerStreamOpen = true, int bufferSize = 4096)
        {
            if (settings == null)
                throw new ArgumentNullException(@"settings");

            if (networkStream == null)
                throw new ArgumentNullException(@"networkStream");

            // The instance method ValidateRemoteCertificate is wired in here as the stream's
            // certificate check. With the default leaveInnerStreamOpen of true, disposing this
            // object leaves the NetworkStream open.
            sslStream = new SslStream(networkStream, leaveInnerStreamOpen, ValidateRemoteCertificate);
            Settings = settings;

            // Authenticate blocks until the handshake finishes and throws on failure, so no
            // buffered stream is created for a connection that fails.
            Authenticate(sslStream);
            bufferedStream = new System.IO.BufferedStream(sslStream, bufferSize);
        }

        /// <summary>
        /// Gets the settings for the current connection.
        /// </summary>
        public ConnectionSettings Settings
        {
            get { return settings; }
            private set { settings = value; }
        }

        private bool ValidateRemoteCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // When a client certificate is required and a thumbprint has been specified, the remote side is accepted
            // only if its certificate chain contains a certificate with that thumbprint.
            if (Settings.RequireClientCertificate && !string.IsNullOrEmpty(Settings.RemoteCertificateThumbprint))
            {
                // In this branch the policy errors are ignored. The result depends only on whether
                // some element of the chain has the configured thumbprint.
                if (chain != null)
                    return chain.ChainElements.Cast<X509ChainElement>().Any(MatchesThumbprint);

                return false;
            }
            else
            {
                // Acting as server without demanding a client certificate, a client that sends
                // none is accepted, because that single flag is cleared before the check.
                if (Settings.AuthenticationType == Availability.Unavailable && !Settings.RequireClientCertificate)
                    sslPolicyErrors &= ~SslPolicyErrors.RemoteCertificateNotAvailable;

                // Accept only when no policy errors remain.
                return sslPolicyErrors == SslPolicyErrors.None;
            }
        }

        public virtual System.IO.BufferedStream GetBufferedStream()
        {
            return bufferedStream;
        }

        public virtual SslStream GetSslStream()
        {
            return sslStream;
        }

        /// <summary>
        /// Authenticates the <see cref="System.Net.Security.SslStream"/> as either server or client, as dictated by the authentication type of the settings.
        /// </summary>
        /// <param name="sslStream">The <see cref="SslStream"/> to authenticate.</param>
        private void Authenticate(SslStream sslStream)
        {
            // Unavailable makes this side the TLS server, using ServerCertificate. Available makes
            // it the client, naming TargetHostName. Any other value throws after the SslStream has
            // been created.
            switch (Settings.AuthenticationType)
            {
                case Availability.Unavailable:
                    {
                        sslStream.AuthenticateAsServer(Settings.ServerCertificate, Settings.RequireClientCertificate, Settings.EnabledSslProtocols, Settings.CheckCertificateRevocation);
                        break;
                    }
                case Availability.Available:
                    {
                        sslStream.AuthenticateAsClient(Settings.TargetHostName, Settings.ClientCertificates, Settings.EnabledSslProtocols, Settings.CheckCertificateRevocation);
                        break;
                    }
                default:
                    {
                        throw new ArgumentException(@"AuthenticationType Mode must either be 'Server' or 'Client'");
                    }
            }
        }

        /// <summary>
        /// Releases the buffered stream and the SSL stream used by the current instance.
        /// </summary>
        public void Dispose()
        {
            // The buffered stream goes first, so its pending writes are flushed into the SSL
            // stream before that stream is closed.
            bufferedStream?.Dispose();
            sslStream?.Dispose();
        }

        private bool MatchesThumbprint(X509ChainElement element)
        {
            // Ignores case, so the thumbprint matches whether it is written in upper- or
            // lower-case hex.
            return string.Equals(element.Certificate.Thumbprint, Settings.RemoteCertificateThumbprint, StringComparison.OrdinalIgnoreCase);
        }
    }
}
