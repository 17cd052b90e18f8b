using Xunit;

// The tests draw through libgdiplus, whose text drawing is not safe from several threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
