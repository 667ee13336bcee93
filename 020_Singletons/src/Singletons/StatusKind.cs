namespace Singletons {public enum StatusKind:byte{Current=67,Unsupported=85 };}
