namespace Singletons {public enum StatusKind:byte{Ready=67,Busy=85 };}
