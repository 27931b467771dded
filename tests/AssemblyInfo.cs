using Xunit;

// The tests share process-wide state (the Log file, the remoting channel, Mono's registry): run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
