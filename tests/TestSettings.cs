using Xunit;

// Mono's WinForms keeps one connection to the display: forms made on several test threads at
// once dead-lock, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
