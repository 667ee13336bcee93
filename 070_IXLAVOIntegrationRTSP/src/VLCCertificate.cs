/*
 * Holds eight text fields that describe a certificate. The constructor sets them all once, through
 * private setters, and callers can only read them afterwards. Values are kept exactly as given:
 * nothing is parsed, checked or converted, and null or empty input is stored and returned
 * unchanged.
 */
namespace IXLAVO.Integration.RTSP
{
    public class VLCCertificate
    {
        private string subject;
        private string issuer;
        private string serial;
        private string rSAKey;
        private string signedUsing;
        /// <summary>
        /// Activated and Expires are plain strings, so this class does no date parsing or
        /// validity-window checks.
        /// </summary>
        private string activated;
        private string expires;
        private string pin;

        /// <summary>
        /// Arguments map by position, so callers must pass them in this exact order; rsa becomes
        /// RSAKey and signed becomes SignedUsing.
        /// </summary>
        public VLCCertificate(string subject, string issuer, string serial, string rsa, string signed, string activated, string expires, string pin)
        {
            this.Subject = subject;
            this.Issuer = issuer;
            this.Serial = serial;
            this.RSAKey = rsa;
            this.SignedUsing = signed;
            this.Activated = activated;
            this.Expires = expires;
            this.Pin = pin;
        }

        /// <summary>
        /// Each property is set only by the constructor, so its value stays fixed for the life of
        /// the instance.
        /// </summary>
        public string Subject
        {
            get { return this.subject; }
            private set { this.subject = value; }
        }

        public string Issuer
        {
            get { return this.issuer; }
            private set { this.issuer = value; }
        }

        public string Serial
        {
            get { return this.serial; }
            private set { this.serial = value; }
        }

        public string RSAKey
        {
            get { return this.rSAKey; }
            private set { this.rSAKey = value; }
        }

        public string SignedUsing
        {
            get { return this.signedUsing; }
            private set { this.signedUsing = value; }
        }

        public string Activated
        {
            get { return this.activated; }
            private set { this.activated = value; }
        }

        public string Expires
        {
            get { return this.expires; }
            private set { this.expires = value; }
        }

        public string Pin
        {
            get { return this.pin; }
            private set { this.pin = value; }
        }
    }
}
