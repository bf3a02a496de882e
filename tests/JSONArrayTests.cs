/*
 * Checks SimpleJSON's JSONArray: an assignment past the end and an Add with a key both append,
 * while a missing index or key reads as a JSONLazyCreator. Remove with an out-of-range index
 * returns null, and Remove with a valid index returns the node and shrinks Count.
 */
using System.IO;
using SimpleJSON;
using Xunit;

public class JSONArrayTests
{
    [Fact]
    public void IndexAddRemoveCountPrintAndSerialize()
    {
        var array = new JSONArray();
        var first = new JSONArray();
        var second = new JSONArray();

        // Index 10 on an empty array appends at position 0 without padding.
        array[10] = first;
        array.Add("ignored key", second);

        Assert.Equal(2, array.Count);
        Assert.Same(first, array[0]);
        Assert.Same(second, array[1]);
        Assert.IsType<JSONLazyCreator>(array[2]);
        Assert.IsType<JSONLazyCreator>(array["ignored key"]);
        Assert.Equal(new JSONNode[] { first, second }, array.Childs);
        Assert.Equal("[ [  ], [  ] ]", array.ToString());

        var stream = new MemoryStream();
        array.Serialize(new BinaryWriter(stream));
        Assert.Equal(new byte[] { 1, 2, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0 }, stream.ToArray());

        Assert.Null(array.Remove(5));
        Assert.Same(first, array.Remove(0));
        Assert.Equal(1, array.Count);
        foreach (JSONNode node in array)
            Assert.Same(second, node);
    }
}
