using Xunit;

// The stand-in host keeps one active document and WinForms shows one modal window at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
