/*
 * Checks the command parser by flattening a parsed command into its name followed by every
 * argument it holds.
 */
using System.Collections.Generic;
using Mmo.Shell;
using Xunit;

public class ShellTests
{
    private static List<string> Tokens(string input)
    {
        var cmd = new CmdParser().Parse(input);
        var tokens = new List<string> { cmd.Name };
        for (int i = 0; cmd.Arguments.Has(i); i++)
            tokens.Add(cmd.Arguments.Get(i));
        return tokens;
    }

    [Fact]
    public void ParsesQuotesFullWidthSpaceAndDropsDashTokens()
    {
        Assert.Equal(new[] { "/go", "A城", "折扣", "变态 7", "怎么样" }, Tokens("/go \"A城\"\u3000折扣  \"变态 7\" 怎么样"));
        // Dash tokens are dropped, leaving only the trailing 5.
        Assert.Equal(new[] { "coin", "5" }, Tokens("coin -5 --all 5"));
        Assert.Null(new CmdParser().Parse("   "));
        Assert.Throws<ShellException>(() => new CmdParser().Parse("coin \"5"));
    }
}
