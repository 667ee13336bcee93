namespace JacquesPlugin;

using System.ComponentModel;
using Bindings;

/// <summary>
/// Values run from CreateCall at zero to HoldCall at four, in declaration order.
/// </summary>
[TypeConverter(typeof(EnumLabelConverter))]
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
