using System.Runtime.CompilerServices;

// The controller server (015) chains its own controller-state setters onto the state cache's jobs
// (ControllerStateCache.ControllerJob, JobKind).
[assembly: InternalsVisibleTo("IntegritiControllerServer")]

// The tests (tests/ServerCommon) drive the review receiver's connection, ReviewReceiverClient.
[assembly: InternalsVisibleTo("Security.Tests")]

// The application server (037) hands out the server's id allocation (ControllerIdAllocator) and
// evidence vault (EvidenceService) to its clients' data and utility services.
[assembly: InternalsVisibleTo("ApplicationServer")]
