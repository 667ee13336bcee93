using System.Runtime.CompilerServices;

// The controller server (015) chains its own controller-state setters onto the state cache's jobs
// (ControllerStateCache.ControllerJob, JobKind).
[assembly: InternalsVisibleTo("IntegritiControllerServer")]
