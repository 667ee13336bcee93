/*
 * Holds the server paths of a change-server command as text such as
 * "Ethernet=DNS(host:80)T;WiFi=IPV4(host2:443)", with paths separated by ';'. The string
 * constructor splits the text and lets each STPath parse its part with a regular expression.
 * AsString maps the names to enum values, and ToString uses the same table to write them back.
 * ToPacket sends that text as the response text of a successful status response, and IsTheSameAs
 * compares two commands by their text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Util;

namespace IXLAVO.Skytunnel.Common.SkyStruct
{
    public class ChangeServerCmd : SkyStructBase
    {
        /// <summary>
        /// One table serves both directions. Parsing searches its values and takes the matching
        /// key, and printing indexes it by enum value, so every enum member needs an entry here or
        /// ToString throws.
        /// </summary>
        private static readonly Dictionary<Object, string> AsString = new Dictionary<object, string>
        {
            {AddressTypes.DNS, "DNS"},
            {AddressTypes.IPV4, "IPV4"},
            {AddressTypes.IPV6, "IPV6"},
            {PathTypes.Ethernet, "Ethernet"},
            {PathTypes.Gprs1, "GPRS1"},
            {PathTypes.Grps2, "GPRS2"},
            {PathTypes.WiFi, "WiFi"},
            {Persistences.Permanent, "P"},
            {Persistences.Temporary, "T"},
            {Persistences.ForcePermanent, "FP"},
            {Persistences.ForceTemporary, "FT"}
        };
        /// <summary>
        /// Order is kept, and it shows in ToString and therefore in IsTheSameAs.
        /// </summary>
        public List<STPath> Paths = new List<STPath>();

        public ChangeServerCmd()
        {            
        }

        /// <summary>
        /// Create a <see cref="ChangeServerCmd"/> from a string
        /// </summary>
        /// <param name="src"></param>
        public ChangeServerCmd(string src)
        {            
            // Empty entries are dropped, so "a;;b" or a trailing ';' yields two paths, and an
            // empty string yields none.
            foreach (string s in src.Split(new char [] {';'}, StringSplitOptions.RemoveEmptyEntries))
            {
                try
                {
                    Paths.Add(new STPath(s));
                }
                catch (Exception ex)
                {                    
                    // Any failure while parsing a segment becomes a FormatException that names the
                    // segment and carries the original error.
                    throw new FormatException(string.Format("Parse error: '{0}' is not a valid ChangeServerCommand - {1}", s, ex.Message), ex);
                }
            }
        }

        public override string ToString()
        {
            return string.Join(";", Paths.Select(o => o.ToString()));
        }

        public override SkytunnelPacket ToPacket()
        {
            SKY_CONTROL_STATUS_RESPONSE_T response = new SKY_CONTROL_STATUS_RESPONSE_T
            {
                m_type = SKY_CONTROL_TYPE_T.NORMAL,
                m_response_type = SKY_CONTROL_RESPONSE_CODE_TYPE_T.RSC_SUCCESS_CODE,
                response_text = ToString()
            };
            return new SkytunnelPacket(SKY_PACKET_PAYLOAD_T.STATUS_RESPONSE, StructConverter.ToBytes(response), true);
        }

        public enum AddressTypes
        {
            DNS, IPV4, IPV6
        }
        public enum PathTypes
        {
            Ethernet, Gprs1, Grps2, WiFi
        }
        public enum Persistences
        {
            /// <summary>
            /// Normal, permanent change of server
            /// </summary>
            Permanent,
            /// <summary>
            /// Temporary change of server
            /// </summary>
            Temporary,
            /// <summary>
            /// Forces a permanent change of server
            /// </summary>
            ForcePermanent,
            /// <summary>
            /// Forces a temporary change of server
            /// </summary>
            ForceTemporary
        }

        public class STPath
        {
            public STPath()
            {                
            }            
            /// <summary>
            /// Creates a new STPath from a string
            /// </summary>
            /// <param name="src"></param>
            public STPath(string src)
            {
                // All whitespace is removed first, so "Ethernet = DNS ( host : 80 )" parses like
                // its unspaced form.
                string useMe = new string(src.Where(c => !Char.IsWhiteSpace(c)).ToArray());
                // The address is greedy and stops at the last ':' before the port and ')'. For
                // example, "WiFi=IPV6(fe80::1:443)P" gives the address "fe80::1" and the port 443.
                // The suffix after ')' is the persistence.
                const string matchEx = @"(?<path>[^=]*)=(?<type>[^\(]*)\((?<address>[^;]*):(?<port>[^)]*)\)(?<persistence>[^;]*)";
                var match = new Regex(matchEx).Match(useMe);
                if (!match.Success)
                {
                    throw new ArgumentException("Not a valid Skytunnel Path");
                }
                // Names match without regard to case. First throws when no name matches, and the
                // constructor then reports a FormatException.
                PathType = (PathTypes)AsString.First(o => o.Key is PathTypes && o.Value.ToLower() == match.Groups["path"].Value.ToLower()).Key;
                AddressType = (AddressTypes)AsString.First(o => o.Key is AddressTypes && o.Value.ToLower() == match.Groups["type"].Value.ToLower()).Key;
                // A missing suffix means Permanent, so "Ethernet=DNS(host:80)" is a permanent
                // change.
                if (string.IsNullOrEmpty(match.Groups["persistence"].Value))
                {
                    Persistence = Persistences.Permanent;
                }
                else
                {
                    // Unlike the path and address type, the suffix is case-sensitive, so "T"
                    // matches but "t" fails.
                    Persistence = (Persistences)AsString.First(o => o.Key is Persistences && o.Value == match.Groups["persistence"].Value).Key;
                }
                Address = match.Groups["address"].Value;
                // Convert.ToUInt16 throws for text that is not a number or for values above 65535.
                Port = Convert.ToUInt16(match.Groups["port"].Value);
            }

            public AddressTypes AddressType { get; set; }
            public PathTypes PathType { get; set; }
            public string Address { get; set; }
            public ushort Port { get; set; }
            /// <summary>
            /// These three flags are derived from Persistence. Exactly one of ChangePermanently and
            /// ChangeTemporarily is true.
            /// </summary>
            public bool ChangePermanently
            {
                get { return Persistence == Persistences.Permanent || Persistence == Persistences.ForcePermanent; }
            }
            public bool ChangeTemporarily
            {
                get { return Persistence == Persistences.Temporary || Persistence == Persistences.ForceTemporary; }
            }
            public bool ForceChange
            {
                get { return Persistence == Persistences.ForceTemporary || Persistence == Persistences.ForcePermanent; }
            }
            public Persistences Persistence { get; set; }

            public override string ToString()
            {
                // The suffix is always written, so text parsed without one prints back with "P".
                // Names use the table's spelling, so "ethernet" prints as "Ethernet".
                return string.Format("{0}={1}({2}:{3}){4}", AsString[PathType],
                    AsString[AddressType], Address, Port, AsString[Persistence]);
            }
        }
        /// <summary>
        /// Comparing the printed text hides differences in case, whitespace and a missing suffix,
        /// but the order of the paths still counts.
        /// </summary>
        public bool IsTheSameAs(ChangeServerCmd cmd)
        {
            if (cmd == null)
            {
                return false;
            }
            return ToString().Equals(cmd.ToString());
        }

        /// <summary>
        /// Adds a path object to the list of paths
        /// </summary>
        /// <param name="pt">type of path</param>
        /// <param name="at">type of address</param>
        /// <param name="address">server address</param>
        /// <param name="port">server port</param>
        /// <param name="persistence">How long should this path be used for</param>
        public void AddPath(PathTypes pt, AddressTypes at, string address, ushort port, Persistences persistence)
        {
             // Appends without checks or deduplication, so the same path can appear twice.
             Paths.Add(new STPath {PathType = pt, AddressType = at, Address = address, Port = port, Persistence = persistence});
        }

    }
}
