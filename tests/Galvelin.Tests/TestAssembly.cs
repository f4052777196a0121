using Xunit;

// Mono's WinForms is not safe with forms on several test threads at once, and several tests host servers
// in-process: the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
