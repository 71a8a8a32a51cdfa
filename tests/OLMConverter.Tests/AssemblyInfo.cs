// Tests open windows under Mono; two at once crash its drawing library, so test classes run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
