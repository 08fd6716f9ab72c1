// The Unity stand-in's player loop, scenes and statics are process-wide: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
