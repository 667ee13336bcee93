// Stand-in for the Google.Authenticator library: time-based one-time PINs (RFC 6238: HMAC-SHA1, 30-second
// steps, 6 digits) and the setup code with its QR image (drawn by the served QRCoder package).
// Only the members that Security calls.
using System;
using System.Security.Cryptography;
using System.Text;
using QRCoder;

namespace Google.Authenticator
{
    public class SetupCode
    {
        public string Account { get; internal set; }
        public string ManualEntryKey { get; internal set; }
        public string QrCodeSetupImageUrl { get; internal set; }
    }

    public class TwoFactorAuthenticator
    {
        private const int StepSeconds = 30;
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>A PIN is accepted from one step before to one step after the current one.</summary>
        public TimeSpan DefaultClockDriftTolerance { get; set; } = TimeSpan.FromSeconds(StepSeconds);

        public SetupCode GenerateSetupCode(string issuer, string accountTitleNoSpaces, string accountSecretKey, bool secretIsBase32, int qrPixelsPerModule = 3)
        {
            if (accountTitleNoSpaces == null) throw new ArgumentNullException(nameof(accountTitleNoSpaces));
            var key = KeyBytes(accountSecretKey, secretIsBase32);
            string manualKey = ToBase32(key);
            string account = accountTitleNoSpaces.Replace(" ", "");
            string label = string.IsNullOrEmpty(issuer) ? Uri.EscapeDataString(account) : Uri.EscapeDataString(issuer) + ":" + Uri.EscapeDataString(account);
            string uri = "otpauth://totp/" + label + "?secret=" + manualKey + (string.IsNullOrEmpty(issuer) ? "" : "&issuer=" + Uri.EscapeDataString(issuer));
            using (var generator = new QRCodeGenerator())
            using (var data = generator.CreateQrCode(uri, QRCodeGenerator.ECCLevel.Q))
            {
                var png = new PngByteQRCode(data).GetGraphic(qrPixelsPerModule);
                return new SetupCode
                {
                    Account = account,
                    ManualEntryKey = manualKey,
                    QrCodeSetupImageUrl = "data:image/png;base64," + Convert.ToBase64String(png)
                };
            }
        }

        public bool ValidateTwoFactorPIN(string accountSecretKey, string twoFactorCodeFromClient, bool secretIsBase32 = false)
        {
            if (string.IsNullOrWhiteSpace(twoFactorCodeFromClient)) return false;
            var key = KeyBytes(accountSecretKey, secretIsBase32);
            long now = (long)(DateTime.UtcNow - Epoch).TotalSeconds / StepSeconds;
            long drift = (long)DefaultClockDriftTolerance.TotalSeconds / StepSeconds;
            string code = twoFactorCodeFromClient.Trim();
            for (long step = now - drift; step <= now + drift; step++)
            {
                if (Pin(key, step) == code) return true;
            }
            return false;
        }

        private static string Pin(byte[] key, long step)
        {
            var counter = BitConverter.GetBytes(step);
            if (BitConverter.IsLittleEndian) Array.Reverse(counter);
            byte[] hash;
            using (var hmac = new HMACSHA1(key)) hash = hmac.ComputeHash(counter);
            int offset = hash[hash.Length - 1] & 0x0F;
            int binary = ((hash[offset] & 0x7F) << 24) | (hash[offset + 1] << 16) | (hash[offset + 2] << 8) | hash[offset + 3];
            return (binary % 1000000).ToString("D6");
        }

        private static byte[] KeyBytes(string secret, bool secretIsBase32)
        {
            if (secret == null) throw new ArgumentNullException(nameof(secret));
            return secretIsBase32 ? FromBase32(secret) : Encoding.UTF8.GetBytes(secret);
        }

        private const string Base32Alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567";

        private static string ToBase32(byte[] data)
        {
            var result = new StringBuilder();
            int buffer = 0, bits = 0;
            foreach (var b in data)
            {
                buffer = (buffer << 8) | b;
                bits += 8;
                while (bits >= 5)
                {
                    result.Append(Base32Alphabet[(buffer >> (bits - 5)) & 31]);
                    bits -= 5;
                }
            }
            if (bits > 0) result.Append(Base32Alphabet[(buffer << (5 - bits)) & 31]);
            return result.ToString();
        }

        private static byte[] FromBase32(string text)
        {
            var output = new System.Collections.Generic.List<byte>();
            int buffer = 0, bits = 0;
            foreach (var c in text.TrimEnd('=').ToUpperInvariant())
            {
                int value = Base32Alphabet.IndexOf(c);
                if (value < 0) throw new FormatException("The secret is not Base32.");
                buffer = (buffer << 5) | value;
                bits += 5;
                if (bits >= 8)
                {
                    output.Add((byte)(buffer >> (bits - 8)));
                    bits -= 8;
                }
            }
            return output.ToArray();
        }
    }
}
