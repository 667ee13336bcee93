/*
 * Wraps a received MQTTnet message and decodes its payload once, at construction, into a UTF-8
 * string kept alongside the raw byte segment.
 */
using System;
using MQTTnet;

namespace App.Mqtt;

public class ReceivedMessage
{
    private readonly MqttApplicationMessage _mqttApplicationMessage;
    private readonly ArraySegment<byte> _payloadSegment;
    private readonly string? _payloadString;

    public ReceivedMessage(MqttApplicationMessage? mqttApplicationMessage)
    {
        _mqttApplicationMessage = mqttApplicationMessage;
        _payloadSegment = mqttApplicationMessage.PayloadSegment;
        // Only the segment's Offset and Count range is decoded, not the whole backing array.
        _payloadString = System.Text.Encoding.UTF8.GetString(Payload.Array, Payload.Offset, Payload.Count);
    }

    public MqttApplicationMessage Message => _mqttApplicationMessage;

    public ArraySegment<byte> Payload => _payloadSegment;

    public string? PayloadString => _payloadString;
}
