/*
 * Wraps a fixed-layout firmware update structure as a protocol message, and its typed properties
 * read and write fields of one private struct. Parse rebuilds that struct from a received frame's
 * header plus payload. ToPayload serializes the struct and cuts the header bytes off again.
 * Properties that need conversion (file name, server endpoint, Id, Icrf) go through helper calls
 * that take the struct or its fields by ref, so the callee works on the stored field itself.
 * Description and ToString build text from the current field values.
 */
using System;
namespace IXLAVO.Integriti.WELLEVIO
{
public sealed class FirmwareUpdateCommand : ProtocolMessage
{
 /// <summary>
 /// Holds every field of the message, and its layout starts with the header. For this reason Parse
 /// adds SubPacket.HeaderSize bytes in front of the payload and ToPayload removes them.
 /// </summary>
 private IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_UPDATE_FWARE_T 
data;
 public FirmwareUpdateCommand()
 {
 data=default(IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_UPDATE_FWARE_T);
 }
 public FirmwareUpdateCommand(IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_CHANNEL_TYPES_T c):base(c)
 {
 data=default(IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_UPDATE_FWARE_T);
 }
 /// <summary>
 /// Uses the parameterless base constructor and then fills data from the frame through Parse.
 /// </summary>
 internal FirmwareUpdateCommand(Frame c):base()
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
 get{return SelfHolder17.Invoke(ref data);}
 set{InstanceHolder071.Invoke(ref data,value);}
 }
 public IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_UPDATE_FUNCTION_T Function
 {
 get{return data.m_function;}
 set{data.m_function=value;}
 }
 public IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_UPDATE_STATUS_T UpdateStatus
 {
 get{return data.m_update_status;}
 set{data.m_update_status=value;}
 }
 public IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_FAT16_STATUS_T FatStatus
 {
 get{return data.m_fat_status;}
 set{data.m_fat_status=value;}
 }
 public System.UInt16 ReplySequence
 {
 get{return data.m_reply_sequence;}
 set{data.m_reply_sequence=value;}
 }
 public IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_PATH_TYPES_T PathType
 {
 get{return data.m_connect_info.m_path;}
 set{data.m_connect_info.m_path=value;}
 }
 public System.Net.IPEndPoint ServerEndPoint
 {
 // Address and port are kept in separate fields inside m_connect_info, and the setter casts the
 // port down to the 16-bit field.
 get{return SelfHolder7.Invoke(SelfHolder33.Invoke(data.m_connect_info.m_insight_server_address),data.m_connect_info.m_insight_server_port);}
 set{
 data.m_connect_info.m_insight_server_address=SelfHolder77.Invoke(InstanceHolder1202.Call(InstanceHolder040.Call(value)),0);
 data.m_connect_info.m_insight_server_port=(System.UInt16)InstanceHolder018.Call(value);
}
 }
 public System.Guid Id
 {
 // Takes 16 bytes from offset 0 of the helper's result, the exact array length the Guid byte-array
 // constructor requires.
 get{return new System.Guid(SelfHolder31.Invoke(ref data,0,16));}
 set{InstanceHolder013.Invoke(ref data,SelfHolder37.Invoke(ref value));}
 }
 public System.Boolean Icrf
 {
 get{return SelfHolder28.Invoke(ref data.m_connect_info.m_icrf);}
 set{InstanceHolder43.Invoke(ref data.m_connect_info.m_icrf,value);}
 }
 /// <summary>
 /// Returns a fixed command code cast from a number, so every instance reports the same command.
 /// </summary>
 public override IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T Command{get{return (IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T)90;}}
 private Boolean Parse(Frame c)
 {
              // Puts the header bytes first and then the payload, so FromBytes can decode the
              // whole struct image from offset 0.
              Byte[] buffer=new Byte[SubPacket.HeaderSize+c.Payload.Length];
              Int32 offset=0;
              c.Header.WriteTo(buffer,ref offset);
              InstanceHolder072.Invoke(c.Payload,0,buffer,offset,c.Payload.Length);
 data=IXLAVO.Integriti.IntegritiPlatformDefinitions.CommonCodebase.FromBytes<IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_UPDATE_FWARE_T>(buffer,0);
 return Validate();
 }
 /// <summary>
 /// Adds no checks of its own, so validity depends on the base class alone.
 /// </summary>
 public override System.Boolean Validate()
 {
 return base.Validate();
 }
 public override System.Byte[] ToPayload()
 {
 Byte[] bytes=IXLAVO.Integriti.IntegritiPlatformDefinitions.CommonCodebase.ToBytes<IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_UPDATE_FWARE_T>(data);
 // Reverses Parse by skipping the leading header bytes. For example, a 40-byte image with a
 // HeaderSize of 8 would give a 32-byte payload copied from offset 8.
 Byte[] payload=new Byte[bytes.Length-SubPacket.HeaderSize];
 InstanceHolder072.Invoke(bytes,SubPacket.HeaderSize,payload,0,payload.Length);
 return payload;
 }
 public override System.String ToString()
 {return InstanceHolderFifteen.Invoke(PanelVersion2.Invoke(this),InstanceHolderEleven.Invoke(StringTable.GetString(8560),this.Function));}
 public override System.String Description
 {
 // Builds on the base description with four more pieces in this order: drive and file name, then
 // function, then update and FAT status with the reply sequence, then path type, server endpoint
 // and Id.
 get{return InstanceHolderFifteen.Invoke(InstanceHolderFifteen.Invoke(InstanceHolderFifteen.Invoke(InstanceHolderFifteen.Invoke(base.Description,InstanceHolder108.Invoke(StringTable.GetString(8573),this.Drive,this.FileName)),
InstanceHolderEleven.Invoke(StringTable.GetString(8622),this.Function)),
InstanceHolderNineteen.Invoke(StringTable.GetString(8659),this.UpdateStatus,this.FatStatus,this.ReplySequence)),
InstanceHolderNineteen.Invoke(StringTable.GetString(8821),this.PathType,this.ServerEndPoint,this.Id));}
 }
}
}
