namespace JacquesPlugin;

using System.ComponentModel;
using Bindings;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

/// <summary>
/// Values run from CreateCall at zero to UseCode at five, in declaration order.
/// </summary>
[TypeConverter(typeof(EnumDescriptionTypeConverter))]
public enum JacquesCallCommandType {
 [IRDescription("Create Call")]
 CreateCall,
 [IRDescription("Answer Call")]
 AnswerCall,
 [IRDescription("End Call")]
 EndCall,
 [IRDescription("Forward Call")] 
 ForwardCall,
 [IRDescription("Put Call On Hold")] 
 HoldCall,
 // The call editor's own option (its text field in place of the call type); next free value.
 UseCode,
}
