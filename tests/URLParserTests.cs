/*
 * Tests that URLParser reads key=value pairs from a URL's query by key, both with a trailing & and
 * with no separator after the last pair.
 */
using Xunit;

public class URLParserTests
{
	[Fact]
	public void PairsAreReadBackByKey()
	{
		URLParser parser = new URLParser("http://host/page?user=ann&level=12&");
		string value;
		Assert.True(parser.TryGetValue("user", out value));
		Assert.Equal("ann", value);
		Assert.True(parser.TryGetValue("level", out value));
		Assert.Equal("12", value);
		Assert.False(parser.TryGetValue("other", out value));
	}

	[Fact]
	public void ATrailingPairWithNoSeparatorAfterItIsStored()
	{
		URLParser parser = new URLParser("page?user=ann&level=12");
		string value;
		Assert.True(parser.TryGetValue("user", out value));
		Assert.True(parser.TryGetValue("level", out value));
		Assert.Equal("12", value);
	}
}
