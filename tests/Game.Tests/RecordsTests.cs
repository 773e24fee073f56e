/*
 * Checks the local top-ten table. `Finish` repeats the steps of storing one match: set nick and
 * points, reset `in10`, load, sort, save and read the position. Each call reads what the previous
 * one saved.
 */
using Xunit;

public class RecordsTests : GameTest
{
    private int position;

    /// <summary>Stores one finished match as RecordsManager does and returns the table shown.</summary>
    private Node[] Finish(string nick, int points)
    {
        GlobalData.nick = nick;
        GlobalData.yourPoints = points;
        // `in10` is cleared first, so a `true` afterwards comes from this sort.
        GlobalData.in10 = false;
        RecordLocal local = new RecordLocal();
        local.DeserializeRecords();
        Node[] nodes = local.ManageSort();
        local.SerializeRecords();
        position = local.position;
        return nodes;
    }

    [Fact]
    public void LocalRecordsKeepTheTopTenInRecordsDat()
    {
        Node[] nodes = Finish("ann", 20);
        Assert.Equal("ann", nodes[0].GetName());
        Assert.Null(nodes[1]);
        // With only Ann stored, she is first and the second slot is null.
        Assert.Equal(0, position);
        Assert.True(GlobalData.in10);

        for (int p = 19; p >= 11; p--)
        {
            nodes = Finish("p" + p, p);
            // For example, `p19` goes in at position 1 under Ann and `p11` at position 9, filling
            // ten slots.
            Assert.Equal(20 - p, position);
        }

        // A score of 50 takes position 0 and drops `p11`, the lowest of eleven.
        nodes = Finish("top", 50);
        Assert.Equal(0, position);
        Assert.Equal(new[] { "top", "ann", "p19", "p18", "p17", "p16", "p15", "p14", "p13", "p12" }, System.Array.ConvertAll(nodes, n => n.GetName()));

        nodes = Finish("low", 5);
        // A score of 5 lands at position 10, outside the table, so `in10` stays false and the
        // lowest kept score is still 12.
        Assert.Equal(10, position);
        Assert.False(GlobalData.in10);
        Assert.Equal("top", nodes[0].GetName());
        Assert.Equal(12, nodes[9].GetPoints());
    }
}
