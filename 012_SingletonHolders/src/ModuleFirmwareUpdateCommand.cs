/*
 * Wraps the module firmware update structure as a protocol message and exposes its fields as typed
 * properties over one private struct. Parse joins a received frame's header and payload. It
 * decodes the struct only when that combined length equals the size computed for the struct type,
 * and otherwise data keeps its default. ToPayload serializes the struct and cuts off the header
 * bytes. Module numbers are stored as bytes, and Description lists them unless the first byte is
 * zero, which the code treats as all modules.
 */
using System;
using System.Linq;
namespace IXLAVO.Integriti.WELLEVIO
{
public sealed class ModuleFirmwareUpdateCommand : ProtocolMessage
{
 private IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_UPDATE_MOD_FWARE_CMD_T 
data;
 public ModuleFirmwareUpdateCommand()
 {
 data=default(IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_UPDATE_MOD_FWARE_CMD_T);
 }
 public ModuleFirmwareUpdateCommand(IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_CHANNEL_TYPES_T c):base(c)
 {
 data=default(IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_UPDATE_MOD_FWARE_CMD_T);
 }
 internal ModuleFirmwareUpdateCommand(Frame c):base()
 {
              bool parsed=Parse(c);
 }
 public IXLAVO.Integriti.IntegritiPlatformDefinitions.DRIVES_T Drive
 {
 get{return data.m_drive;}
 set{data.m_drive=value;}
 }
 public string FileName
 {
 get{return InstanceHolder50.Invoke(ref data);}
 set{InstanceHolder030.Invoke(ref data,value);}
 }
 public IXLAVO.Integriti.IntegritiPlatformDefinitions.PERIPH_DEV_TYPE_T DeviceType
 {
 get{return data.m_unibus_type;}
 set{data.m_unibus_type=value;}
 }
 public IXLAVO.Integriti.IntegritiPlatformDefinitions.MOD_TYPES_T ModuleType
 {
 get{return data.m_mod_type;}
 set{data.m_mod_type=value;}
 }
 public IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_MOD_FWARE_RESULT_T Result
 {
 get{return data.m_result;}
 set{data.m_result=value;}
 }
 public System.Collections.Generic.List<System.Int32> ModuleNumbers
 {
 // Reads 16 bytes from offset 0 and widens each one to Int32. ToList returns a new list, so
 // editing it leaves data unchanged.
 get{return InstanceHolder57.Invoke(ref data,0,16).Select(number=>(System.Int32)number).ToList();}
 set{
 // A list with more than 16 entries is rejected before anything is written, so data stays as it
 // was. Each Int32 is cast to Byte, so in an unchecked context 300 would be stored as 44.
 if(SelfHolder140.Call(value)>16)
 {throw SelfHolder70.Invoke(StringTable.GetString(8975));}
 InstanceHolder1152.Invoke(ref data,value.Select(number=>(System.Byte)number).ToArray());
}
 }
 private System.Boolean AllModules
 {
 // True when the first module-number byte is zero, and Description uses it to choose the
 // all-modules text.
 get{return InstanceHolder57.Invoke(ref data,0,1).First()==0;}
 }
 public override IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T Command{get{return (IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T)94;}}
 private Boolean Parse(Frame c)
 {
 // Holds the total length, which is the header plus the payload.
 var header_size=SubPacket.HeaderSize+c.Payload.Length;
              Byte[] buffer=new Byte[header_size];
              Int32 offset=0;
              c.Header.WriteTo(buffer,ref offset);
              InstanceHolder072.Invoke(c.Payload,0,buffer,offset,c.Payload.Length);
              // Decodes only on an exact size match, so a shorter or longer frame leaves data at
              // its default while Validate still runs.
              if(header_size==InstanceHolder36.Invoke(PartitionTable.Invoke(typeof(IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_UPDATE_MOD_FWARE_CMD_T).TypeHandle)))
{data=IXLAVO.Integriti.IntegritiPlatformDefinitions.CommonCodebase.FromBytes<IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_UPDATE_MOD_FWARE_CMD_T>(buffer,0);
}
 return Validate();
 }
 public override System.Boolean Validate()
 {
 return base.Validate();
 }
 public override System.Byte[] ToPayload()
 {
 // Serializes the whole struct and then skips its first HeaderSize bytes, in the same way as the
 // other firmware command.
 Byte[] bytes=IXLAVO.Integriti.IntegritiPlatformDefinitions.CommonCodebase.ToBytes<IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_UPDATE_MOD_FWARE_CMD_T>(data);
 Byte[] payload=new Byte[bytes.Length-SubPacket.HeaderSize];
 InstanceHolder072.Invoke(bytes,SubPacket.HeaderSize,payload,0,payload.Length);
 return payload;
 }
 public override System.String Description
 {
 get{
 String text=base.Description;
 text=InstanceHolderFifteen.Invoke(text,InstanceHolderNineteen.Invoke(StringTable.GetString(9008),this.Drive,this.FileName,this.DeviceType));
text=
InstanceHolderFifteen.Invoke(text,InstanceHolderEleven.Invoke(StringTable.GetString(9093),this.ModuleType));
 // In the list branch, zero entries are skipped, so module numbers 3, 0, 7 print only 3 and 7
 // between the opening and closing texts.
 if(this.AllModules)
 {
 text=InstanceHolderFifteen.Invoke(text,SelfHolder50.Invoke(StringTable.GetString(9136))); 
 }
 else
 {
 text=InstanceHolderFifteen.Invoke(text,SelfHolder50.Invoke(StringTable.GetString(9187)));
 foreach(Int32 number in this.ModuleNumbers)
 {
 if(number!=0)
 {
text=InstanceHolderFifteen.Invoke(text,InstanceHolder108.Invoke(StringTable.GetString(9258),this.ModuleType,number));
 }
 }
 text=InstanceHolderFifteen.Invoke(text,SelfHolder50.Invoke(StringTable.GetString(9285)));
 }
 // Result is appended last in both branches.
 text=InstanceHolderFifteen.Invoke(text,InstanceHolderEleven.Invoke(StringTable.GetString(9298),this.Result));
 return text;
 }
 }

}
}
