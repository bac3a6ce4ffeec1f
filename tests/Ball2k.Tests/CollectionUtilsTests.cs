using System.Collections.Generic;
using System.Linq;
using Xunit;

public class CollectionUtilsTests
{
    [Fact]
    public void CollectMapsEachElementOfATypedSequenceInOrder()
    {
        UnityEngine.UnityRuntime.Reset();

        Assert.Equal(new[] { "n3", "n1", "n2" }, CollectionUtils.Collect(new List<int> { 3, 1, 2 }, i => "n" + i));
        Assert.Equal(new[] { 2, 4, 6 }, CollectionUtils.Collect(Enumerable.Range(1, 3), i => i * 2));
        Assert.Empty(CollectionUtils.Collect(new int[0], i => i.ToString()));
        Assert.Null(CollectionUtils.Collect<int, string>((IEnumerable<int>)null, i => i.ToString()));
    }
}
