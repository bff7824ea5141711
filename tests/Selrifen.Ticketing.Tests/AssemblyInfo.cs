using Xunit;

// One test at a time: the DAL's first reads of the .config (SelrifenDB) are not safe to race under Mono, and each
// test starts its own stub.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
