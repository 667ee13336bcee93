/*
 * Holds a warning about a model entity on a controller and turns it into a HardwareWarning through
 * ToSystemWarning. Two sealed subclasses fix the warning type, and ResourceStrings supplies the
 * text used when building warnings, read by offset from a length-prefixed table.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Text;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.WELLEVIO;

namespace Holders
{
public abstract class EntityWarningBase
{
   private Entity modelEntity;
private Controller controller;
private WarningType warningType;
private ErrorType errorType;
private string description;
private string detail;
/// <summary>
/// Fields are set through helper calls rather than directly; Detail is not set here and stays null
/// until assigned.
/// </summary>
public EntityWarningBase(Entity entity,Controller controller,WarningType warningType,ErrorType errorType,string description)
{
      
Singleton141.Invoke(this, entity);
SelfHolder0872.Invoke(this, controller);
SharedSingletonHolder113.Invoke(this, warningType);
InstanceHolder482.Invoke(this, errorType);
SharedSingletonHolder09.Invoke(this, description);
   
}
public Entity ModelEntity {get {
return this.modelEntity;
}
set {
this.modelEntity = value;
}
}
public Controller Controller {get {
return this.controller;
}
set {
this.controller = value;
}
}
public WarningType WarningType {get {
return this.warningType;
}
set {
this.warningType = value;
}
}
public ErrorType Type {get {
return this.errorType;
}
set {
this.errorType = value;
}
}
public string Description {get {
return this.description;
}
set {
this.description = value;
}
}
public string Detail {get {
return this.detail;
}
set {
this.detail = value;
}
}
/// <summary>
/// Creates the warning from three values of this object, then sets three more fields: one from a
/// further value, one joining two values with a resource string, and one to a fixed resource
/// string.
/// </summary>
public SystemWarning ToSystemWarning()
{
      
 HardwareWarning warning = SingletonHolder0012.Invoke(InstanceHolder0456.Invoke(this), InstanceHolder0368.Invoke(this), SingletonHolder0632.Invoke(this));
WarningFieldSetter.Call(warning, InstanceHolder05910.Invoke(this));
InstanceHolder1183.Call(warning, SelfHolder144.Invoke(DuneMeadow.Invoke(this),ResourceStrings.GetString(13003),SelfHolder1393.Invoke(this)));
InstanceHolder0314.Call(warning, ResourceStrings.GetString(13012));
return warning;

}
}

public sealed class ErrorWarning : EntityWarningBase
{
   /// <summary>
   /// Fixes the warning type at 14; the other arguments pass through to the base.
   /// </summary>
   public ErrorWarning(ErrorType errorType,Entity entity,Controller controller,string description) : base(entity, controller, (WarningType)14, errorType, description)
{
}
}

internal sealed class ResourceStrings
{
   internal static readonly byte[] stringData;
internal readonly int dataLength;
public ResourceStrings()
{
      
}
/// <summary>
/// Fills the shared array once when the type initializes, from a manifest resource of the executing
/// assembly whose name is stored Base64-encoded, passed through ResourceDecryptor.
/// </summary>
static ResourceStrings()
{
      if (stringData== null)
{
      
string resourceName = "SVIuSW50ZWdyaXRpLkludGVncml0aU1vZGVsVHJhbnNsYXRvciQ=";
byte[] nameBytes = System.Convert.FromBase64String(resourceName);
resourceName = System.Text.Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
stringData = Singletons.ResourceDecryptor.DecryptResourceSafe(97L, stream);
}
   
}
/// <summary>
/// Entries are a big-endian byte-length prefix followed by UTF-16 text. The top bits of the first
/// byte pick the width: high bit clear gives one byte (0 to 127), bits 10 give two bytes with the
/// top two bits masked, and bits 11 give four bytes. For example, 0x81 0x02 gives (0x01 &lt;&lt; 8)
/// | 0x02 = 258 bytes. A length below 1 returns an empty string, and interning makes repeated calls
/// share one instance.
/// </summary>
internal static string GetString(int offset)
{
      
int length = 0;
if ((stringData[offset] & 128) == 0)
{
      length = stringData[offset];
offset++;
}
else if ((stringData[offset] & 64) == 0)
{
      
length = (stringData[offset] & -129) << 8;
length |= stringData[offset + 1];
offset += 2;
}
else
{
      
length = (stringData[offset] & -193) << 24;
length |= stringData[offset + 1] << 16;
length |= stringData[offset + 2] << 8;
length |= stringData[offset + 3];
offset += 4;
}
if (length < 1)
{
      return string.Empty;
}
string text = System.Text.Encoding.Unicode.GetString(stringData, offset, length);
return string.Intern(text);
   
}
}

public sealed class SecondaryErrorWarning : EntityWarningBase
{
   /// <summary>
   /// Same as ErrorWarning but with warning type 15.
   /// </summary>
   public SecondaryErrorWarning(ErrorType errorType,Entity entity,Controller controller,string description) : base(entity, controller, (WarningType)15, errorType, description)
{
}
}

}
