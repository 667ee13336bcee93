/*
 * Holds the client seat licensing state (authorized seats, revoked keys and two timestamps) and
 * round-trips it through XML. FromXml builds an instance and fills it from a document. ToXml
 * writes it back and also refreshes the heartbeat time. ReleaseSeat depends on that heartbeat, so
 * releases work only while the state was loaded or saved within the last three minutes. Every seat
 * lookup matches a seat by its KeyData string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;

namespace Singletons
{
class ClientLicenseState
{
internal const int MaxSeatCount = 3;
DateTime lastHeartbeatTime;
DateTime lastClientRelease;
List<ClientSeatInfo> authorizedClientMachines;
HashSet<string> revokedLicenseKeys;
internal ClientLicenseState()
{
AuthorizedClientMachines = new List<ClientSeatInfo>();
RevokedLicenseKeys = new HashSet<string>();
}
internal System.DateTime LastHeartbeatTime
{
get { return lastHeartbeatTime; }
private set { lastHeartbeatTime = value; }
}
internal System.DateTime LastClientRelease
{
get { return lastClientRelease; }
set { lastClientRelease = value; }
}
internal System.Collections.Generic.List<IXLAVO.Integriti.SharedTypes.RPCInterfaces.ClientSeatInfo> AuthorizedClientMachines
{
get { return
authorizedClientMachines; }
set {
authorizedClientMachines = value; }
}
internal System.Collections.Generic.HashSet<string> RevokedLicenseKeys
{
get { return revokedLicenseKeys; }
set {
revokedLicenseKeys
= value; }
}
/// <summary>
/// The constructor creates the empty collections that LoadXml then adds to, so parsing goes through
/// a fresh instance.
/// </summary>
internal static ClientLicenseState FromXml(string xml)
{
ClientLicenseState ret = new ClientLicenseState();
ret.LoadXml(xml);
return ret;
}
private void LoadXml(string xml)
{
XElement root = XElement.Parse(xml);
// HeartbeatTime, ClientReleaseTime and AuthorizedClientMachines are required. If one is missing,
// Element returns null and reading Value throws.
LastHeartbeatTime = DateTime.Parse(root.Element("HeartbeatTime").Value);
LastClientRelease = DateTime.Parse(root.Element("ClientReleaseTime").Value);
foreach (XElement element in root.Element("AuthorizedClientMachines").Elements())
{
XAttribute nameAttribute = element.Attribute("Name");
XAttribute seatTypeAttribute = element.Attribute("SeatType");
ClientSeatInfo.SeatTypes seatType = default(ClientSeatInfo.SeatTypes);
if (seatTypeAttribute != null)
{
// If the value does not parse, TryParse leaves seatType at the enum default, so bad input becomes
// the default seat type instead of an error.
Enum.TryParse(seatTypeAttribute.Value, out seatType);
}
AuthorizedClientMachines.Add(new ClientSeatInfo(seatType, (nameAttribute != null ? nameAttribute.Value : ""), element.Value));
}
// This element is optional. Duplicate keys collapse into one entry in the HashSet.
XElement revokedElement = root.Element("RevokedLicenseKeys");
if (revokedElement != null)
{
foreach (XElement e in revokedElement.Elements())
{
RevokedLicenseKeys.Add(e.Value);
}
}
}
internal string ToXml()
{
// Saving counts as a heartbeat and refreshes the time that ReleaseSeat checks.
LastHeartbeatTime = DateTime.UtcNow;
XElement MainXml, RootElement;
MainXml = new XElement("Root");
RootElement = new XElement("HeartbeatTime", DateTime.UtcNow.ToString("o"));
MainXml.Add(RootElement);
RootElement = new XElement("ClientReleaseTime", LastClientRelease.ToString("o"));
MainXml.Add(RootElement);
var clientsElement = new XElement("AuthorizedClientMachines");
foreach (ClientSeatInfo seat in AuthorizedClientMachines)
{
var seatElement = new XElement("MacAddress", seat.KeyData);
seatElement.Add(new XAttribute("Name", seat.HostName));
seatElement.Add(new XAttribute("SeatType", seat.SeatType));
clientsElement.Add(seatElement);
}
MainXml.Add(clientsElement);
var revokedElement = new XElement("RevokedLicenseKeys");
foreach (string revokedLicenseKey in RevokedLicenseKeys)
{
revokedElement.Add(new XElement("LicenseKey", revokedLicenseKey));
}
MainXml.Add(revokedElement);
return MainXml.ToString();
}
internal void ReleaseSeat(string seatName)
{
// Throws when no load or save has happened within three minutes. For example, a heartbeat at 10:00
// blocks releases after 10:03.
if (DateTime.UtcNow - LastHeartbeatTime > TimeSpan.FromMinutes(3))
{
throw new Exception(string.Format("Did not receive heartbeat from client license management service for {0} or more minutes, no more client Seats can be given out, are the client license management service and main license management services running.", 3));
}
var existingSeat = AuthorizedClientMachines.FirstOrDefault(seat => seat.KeyData == seatName);
if (existingSeat != null)
{
AuthorizedClientMachines.Remove(existingSeat);
// The release time changes only when a seat was actually removed. Names with no matching seat are
// ignored.
LastClientRelease = DateTime.UtcNow; }
}
internal void ClearSeatType(string seatName)
{
ClientSeatInfo existingSeat = AuthorizedClientMachines.FirstOrDefault(seat => seat.KeyData == seatName);
if (existingSeat != null)
{
existingSeat.SeatType
= default(ClientSeatInfo.SeatTypes); }
}
internal IXLAVO.Integriti.SharedTypes.RPCInterfaces.ClientSeatInfo FindSeat(string seatName)
{
return AuthorizedClientMachines.FirstOrDefault(seat => seat.KeyData == seatName);
}
internal int IndexOfSeat(string seatName)
{
ClientSeatInfo existingSeat = FindSeat(seatName);
if (existingSeat == null)
{
return -1; }
// The position is counted only among default-typed seats. For seats A(default), B(other),
// C(default), C yields 1, and B yields -1 because the filtered list does not contain it.
return AuthorizedClientMachines.Where(seat => seat.SeatType == default(ClientSeatInfo.SeatTypes)).ToList().IndexOf(existingSeat);
}
}
}
