using Xunit;

// The meters, timers and the watchdog run on timer and pool threads: tests that block in
// parallel would hold those threads back, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
