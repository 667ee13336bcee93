using System.Runtime.CompilerServices;

// The model translator reads its hidden strings through this assembly's ResourceDecryptor.
[assembly: InternalsVisibleTo("IntegritiModelTranslator")]
