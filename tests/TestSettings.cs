// The tests share sockets, pipes, a WinForms loop and Mono's thread pool: they run one class at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
