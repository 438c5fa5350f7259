using Xunit;

// The tests share process-wide state (WinForms under Mono, the default web proxy, static caches),
// so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
