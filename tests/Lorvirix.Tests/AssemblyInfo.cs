using Xunit;

// The library keeps process-wide state (Log.Writers, LocalizationManager.Providers, the registry,
// the application root) and WinForms wants one thread at a time, so test classes run one by one.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
