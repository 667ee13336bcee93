/*
 * Turns one tab-separated text line into a record. The first two fields build Time, and each later
 * field fills one property in a fixed order until the fields run out. Numeric fields go through
 * ParseIntOrDefault, so bad text becomes -1. The static BaseTime is shared by all records: it
 * starts from a timestamp taken when the type loads, and each new record may replace it with its
 * own Time.
 */
namespace App
{
public sealed class PacketRecord
{
public PacketRecord(string line)
{
char[] separators = new char[]{'\t'};
// The line passes through a call before being split on tabs, and a field list that has no tab
// yields a single field.
string[] fields = SingletonHolder004.Call((SingletonHolder093.Call(line)), separators);
// Time needs both of the first two fields; with fewer, it keeps its default value.
if ((fields.Length > 1))
{
SlotHolder22.Invoke(this, (SingletonHolderA03.Invoke(SingletonHolder125.Invoke(fields[0], (PackedStringTable.ReadPackedString(1)), fields[1]))));
}
// BaseTime takes this record's time only when the comparison call holds.
if ((SingletonHolder0693.Invoke(BaseTime, (SlotHolder07.Invoke(this)))))
{
BaseTime = SlotHolder07.Invoke(this);
}
// The index starts after the two time fields and advances only when a field is read, so a short
// line leaves the remaining properties at their defaults.
int index = 2;
if ((fields.Length > index))
{
SingletonHolder1172.Invoke(this, (SingletonHolder119.Call(fields[index++], (PackedStringTable.ReadPackedString((int)4)), "")));
}
if ((fields.Length > index))
{
SingletonHolder0913.Invoke(this, (SingletonHolder119.Call(fields[index++], (PackedStringTable.ReadPackedString((int)27)), "")));
}
if ((fields.Length > index))
{
SingletonHolderA04.Invoke(this, (SingletonHolder119.Call(fields[index++], (PackedStringTable.ReadPackedString((int)38)), "")));
}
if ((fields.Length > index))
{
SingletonHolder143.Invoke(this, (SingletonHolder119.Call(fields[index++], (PackedStringTable.ReadPackedString((int)53)), "")));
}
if ((fields.Length > index))
{
// A field such as "abc" is stored as -1 here, not as an error.
SingletonHolder0402.Invoke(this, ParseIntOrDefault((SingletonHolder119.Call(fields[index++], (PackedStringTable.ReadPackedString((int)68)), ""))));
}
if ((fields.Length > index))
{
SingletonHolder0343.Invoke(this, (SingletonHolder119.Call(fields[index++], (PackedStringTable.ReadPackedString((int)79)), "")));
}
if ((fields.Length > index))
{
SingletonHolder0912.Invoke(this, ParseIntOrDefault((SingletonHolder119.Call(fields[index++], (PackedStringTable.ReadPackedString((int)110)), ""))));
}
if ((fields.Length > index))
{
SingletonHolder1332.Invoke(this, ParseIntOrDefault((SingletonHolder119.Call(fields[index++], (PackedStringTable.ReadPackedString((int)133)), ""))));
}
if ((fields.Length > index))
{
SingletonHolder012.Invoke(this, ParseIntOrDefault((SingletonHolder119.Call(fields[index++], (PackedStringTable.ReadPackedString((int)146)), ""))));
}
if ((fields.Length > index))
{
SingletonHolder0823.Invoke(this, (SingletonHolder119.Call(fields[index++], (PackedStringTable.ReadPackedString((int)173)), "")));
}
}
public static System.DateTime BaseTime;
private System.DateTime time;
public System.DateTime Time { get { return time; } set { time = value; } }
private string packetType;
public string PacketType { get { return packetType; } set { packetType = value; } }
private string encryptionType;
public string EncryptionType { get { return encryptionType; } set { encryptionType = value; } }
private string path;
public string Path { get { return path; } set { path = value; } }
private int nonce;
public int Nonce { get { return nonce; } set { nonce = value; } }
private int size;
public int Size { get { return size; } set { size = value; } }
private int subPacketCount;
public int SubPacketCount { get { return subPacketCount; } set { subPacketCount = value; } }
private int wellevioVersion;
public int WELLEVIOVersion { get { return wellevioVersion; } set { wellevioVersion = value; } }
private string address;
public string Address { get { return address; } set { address = value; } }
private string rxSeq;
public string RXSeq { get { return rxSeq; } set { rxSeq = value; } }
private string txSeq;
public string TXSeq { get { return txSeq; } set { txSeq = value; } }
/// <summary>
/// Initializes BaseTime from a DateTimeOffset converted to DateTime, before any record is built.
/// </summary>
static PacketRecord()
{
System.DateTimeOffset now = SingletonHolderA05.Get();
BaseTime = SingletonHolder0452.Invoke(ref now);
}
/// <summary>
/// Returns the parsed value, or -1 when parsing fails or throws. For example, "42" gives 42 and "x"
/// gives -1, so a real "-1" cannot be told apart from bad input.
/// </summary>
public static int ParseIntOrDefault(string text)
{
try
{
int value = -1;
if ((SingletonHolder1283.Invoke(text, ref value)))
{
return value;
}
}
catch(System.Exception)
{
}
return -1;
}
}
}
