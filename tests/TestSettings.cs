// The stand-in server's store path is one environment variable for the whole process, and the
// directory stand-in is one server: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
