using System;

// Call proxies that read or write one property, pinned by their callers: the slot index or group number at the call
// (slot N -> VirtualModule(N+1), group N -> Group(N+1)...), the record field assigned, or the property type.
namespace Holders
{
}
