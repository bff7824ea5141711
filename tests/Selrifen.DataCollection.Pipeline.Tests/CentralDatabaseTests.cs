using Selrifen.DataCollection.Container1.Domain.Entities;
using Selrifen.DataCollection.Container1.Infra.Data;
using Xunit;

namespace Selrifen.DataCollection.Pipeline.Tests;

/// <summary>
/// In remote mode the central database answers through the data mover API as text: a header line, then one line per
/// row, fields split by U+001F.
/// </summary>
public class CentralDatabaseTests
{
    [Theory]
    [InlineData("\n")]
    [InlineData("\r\n")]
    public void RemoteAnswersBecomeEntities(string newline)
    {
        var text = "Id\u001FName" + newline + "42\u001Funity-1" + newline + "43\u001Fdd-1" + newline;

        var servers = new RestSqlFileParser().Parse<Server>(text).ToList();

        Assert.Equal(new[] { 42, 43 }, servers.Select(s => s.Id));
        Assert.Equal(new[] { "unity-1", "dd-1" }, servers.Select(s => s.Name));
    }

    [Fact]
    public void RemoteScalarAnswersSkipTheHeader()
    {
        Assert.Equal(new[] { 5, 6 }, new RestSqlFileParser().Parse<int>("Count\n5\n6\n"));
    }

    [Fact]
    public void AnEmptyRemoteAnswerIsAnError()
    {
        Assert.Throws<InvalidOperationException>(() => new RestSqlFileParser().Parse<Server>("\n"));
    }
}
