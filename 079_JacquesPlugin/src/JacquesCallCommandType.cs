namespace JacquesPlugin;

using System.ComponentModel;
using Bindings;
using IXLAVO.Util;

/// <summary>
/// Values run from CreateCall at zero to HoldCall at four, in declaration order.
/// </summary>
[TypeConverter(typeof(EnumDescriptionTypeConverter))]
public enum JacquesCallCommandType {
 [CommandLabel("Create Call")]
 CreateCall,
 [CommandLabel("Answer Call")]
 AnswerCall,
 [CommandLabel("End Call")]
 EndCall,
 [CommandLabel("Forward Call")] 
 ForwardCall,
 [CommandLabel("Put Call On Hold")] 
 HoldCall,
}
