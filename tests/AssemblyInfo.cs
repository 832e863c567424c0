using Xunit;

// The tests share one database, web and mail stand-in and one X display: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
