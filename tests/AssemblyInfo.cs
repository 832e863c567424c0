using Xunit;

// The tests share one database, web and mail stand-in and one X display, and Mono's X11 driver
// deadlocks when forms on several threads pump at once: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
