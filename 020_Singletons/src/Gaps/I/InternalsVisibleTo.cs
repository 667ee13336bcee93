using System.Runtime.CompilerServices;

// The controller server (015) chains its own controller-state setters onto the state cache's jobs
// (ControllerStateCache.ControllerJob, JobKind).
[assembly: InternalsVisibleTo("IntegritiControllerServer")]

// The tests (tests/ServerCommon) drive the review receiver's connection, ReviewReceiverClient.
[assembly: InternalsVisibleTo("Security.Tests")]
