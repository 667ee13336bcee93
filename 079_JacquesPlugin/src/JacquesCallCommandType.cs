namespace JacquesPlugin;

using System.ComponentModel;
using Bindings;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

/// <summary>
/// Values run from CreateCall at zero to HoldCall at four, in declaration order.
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
}
