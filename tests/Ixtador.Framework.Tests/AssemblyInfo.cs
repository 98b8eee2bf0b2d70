using Xunit;

// libgdiplus draws text through pango, which is not safe to call from several threads at once, so the tests run one at
// a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
