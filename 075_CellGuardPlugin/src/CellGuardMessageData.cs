using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace CellGuardPlugin
{
    /// <summary>
    /// One message in either direction. Text parsed from the wire has the form "id(node TYPE
    /// params...)"; a bare "id" is an acknowledgement.
    /// </summary>
    public class CellGuardMessageData
    {
        private string _messageText;
        private int _messageId = 0;
        private MessageType _messageType;
        private string _status;
        private string _admitOperator;
        private string _keyPressed;
        private string _errorType;
        private string _initiatingNodeId = "";
        private string _targetNodeId = "";
        private List<string> _paramList = new List<string>();

        public CellGuardMessageData() { }

        public CellGuardMessageData(MessageType messageType) 
        {
            MessageType = messageType;
        }

        public CellGuardMessageData(string initiatingNodeId, MessageType messageType, List<string> parameters) : this(messageType)
        {
            InitiatingNodeId = initiatingNodeId;
            Params = parameters;
        }

        public CellGuardMessageData(string message)
        {
            ParseMessageData(message);
        }

        public string MessageText { get => _messageText; set => _messageText = value; }
        
        public int MessageId { get => _messageId; set => _messageId = value; }
        
        public MessageType MessageType { get => _messageType; set => _messageType = value; }
        
        public string InitiatingNodeId { get => _initiatingNodeId; set => _initiatingNodeId = value; }
        
        public string TargetNodeId { get => _targetNodeId; set => _targetNodeId = value; }
        
        public string Status { get => _status; set => _status = value; }
        
        public string AdmitOperator { get => _admitOperator; set => _admitOperator = value; }
        
        public string KeyPressed { get => _keyPressed; set => _keyPressed = value;}
        
        public string ErrorType { get => _errorType; set => _errorType = value; }
        
        public List<string> Params { get => _paramList; set => _paramList = value; }

        public override string ToString() { return MessageText; }

        public static CellGuardMessageData CreateAcknowledgeMessage(int id)
        {
            var message = new CellGuardMessageData(MessageType.Acknowledge);

            message.MessageId = id;

            return message;
        }

        /// <summary>
        /// Assigns an id only while none is set, so an id already given is never overwritten.
        /// </summary>
        public void SetId(int id)
        {
            if(MessageId == 0)
            {
                MessageId = id;
            }
        }

        public void ParseMessageData(string message)
        {
            MessageText = message;

            int paramStart = message.IndexOf('(');
            int paramEnd = message.LastIndexOf(')');

            if(paramStart == -1)
            {
                // Without '(' the id is read from the whole text.
                paramStart = message.Length;
            }

            int id;

            // An id that cannot be parsed becomes -1, never 0, which keeps it apart from an unset
            // id.
            if(!int.TryParse(message.Substring(0, paramStart), out id))
            {
                id = -1;
            }

            MessageId = id;

            // Text with no bracketed part, or with ')' before '(', is taken as an acknowledgement.
            if(paramEnd <= paramStart)
            {
                MessageType = MessageType.Acknowledge;
                return;
            }

            // Parameters are split on single spaces, so a double space yields an empty parameter.
            // Tokens 0 and 1 are the node and type; everything after them goes into Params.
            var messageParamSplit = message.Substring(paramStart + 1, paramEnd - (paramStart + 1)).Split(' ');

            // With fewer than two tokens the type is never set, so a parsed message keeps the
            // default enum value.
            if (messageParamSplit.Length < 2) return;

            for (int i = 2; i < messageParamSplit.Length; i++)
            {
                Params.Add(messageParamSplit[i]);
            }

            // A system error puts its marker where the node normally goes and its error type in
            // the type position.
            if(messageParamSplit[0].Equals(MessageTypeConversions.MessageTypeToString(MessageType.SystemError)))
            {
                ParseSystemErrorMessage(messageParamSplit[1]);
                return;
            }

            InitiatingNodeId = GetNodeNameFromString(messageParamSplit[0]);
            MessageType = MessageTypeConversions.StringToMessageType(messageParamSplit[1]);

            switch (MessageType)
            {
                case MessageType.Connect:
                case MessageType.Trying:
                case MessageType.ResultStatus:
                case MessageType.Disconnect:
                case MessageType.Cancel:
                case MessageType.OffHook:
                case MessageType.OnHook:
                case MessageType.Alarm:
                    ParseConnectRelatedMessage();
                    break;
                case MessageType.State:
                    ParseStateMessage();
                    break;
                case MessageType.Tamper:
                case MessageType.TamperReset:
                    ParseTamperMessage();
                    break;
                case MessageType.Admit:
                case MessageType.AdmitEnd:
                case MessageType.Unattended:
                case MessageType.Attended:
                    ParseAdmitMessage();
                    break;
                case MessageType.Key:
                    ParseKeyMessage();
                    break;
                case MessageType.Ready:
                case MessageType.Online:
                case MessageType.Offline:
                case MessageType.SystemError:
                default:
                    break;
            }
        }

        private void ParseStateMessage()
        {
            if (!Params.Any()) return;

            Status = Params[0];
        }

        private void ParseConnectRelatedMessage()
        {
            if (!Params.Any()) return;

            TargetNodeId = GetNodeNameFromString(Params[0]);

            if (MessageType == MessageType.ResultStatus)
            {
                if (Params.Count >= 2)
                {
                    // For "Status:OK" this yields "OK".
                    Status = Params[1].Replace("Status:", "");
                }
            }
        }

        private void ParseAdmitMessage()
        {
            if (MessageType == MessageType.Admit || MessageType == MessageType.AdmitEnd)
            {
                if (Params.Any()) AdmitOperator = Params[0];
            }
        }

        private void ParseKeyMessage()
        {
            if (!Params.Any()) return;

            KeyPressed = Params[0];
        }

        private void ParseTamperMessage()
        {
            if (!Params.Any()) return;

            TargetNodeId = GetNodeNameFromString(Params[0]);
        }

        private void ParseSystemErrorMessage(string errorType)
        {
            MessageType = MessageType.SystemError;

            ErrorType = errorType;

            if (!Params.Any()) return;

            TargetNodeId = GetNodeNameFromString(Params[0]);
        }

        private String GetNodeNameFromString(String data)
        {
            // The match is anchored at the start of the string and may be empty, so "A1;x" gives
            // "A1" and ";x" gives "".
            Regex rx = new Regex(@"[-a-zA-Z0-9., ]*");
            return rx.Match(data)?.Value ?? "";
        }

        /// <summary>
        /// Produces "id(node TYPE p1 p2)", the inverse of ParseMessageData; an acknowledgement is
        /// sent as the bare id.
        /// </summary>
        public string ToSendableString()
        {
            var wString = new System.Text.StringBuilder($"{MessageId}");

            var messageString = MessageTypeConversions.MessageTypeToString(MessageType);

            if (MessageType != MessageType.Acknowledge)
            {
                wString.Append($"({InitiatingNodeId} {MessageTypeConversions.MessageTypeToString(MessageType)}");

                // The space before the parameters is added only when some exist, so no trailing
                // space appears before ')'.
                wString.Append($"{(Params.Any() ? " " : "")}{string.Join(" ", Params)}");

                wString.Append(")");
            }

            return wString.ToString();
        }


    }
}
