/*
 * Unit checks of GameUtil's score formatting, list rotation, zlib decompression and length-limited
 * stream copy, run without booting the game.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;

public class UtilTests
{
    [Fact]
    public void ScoreStringCutsToTwoDecimalsWithSuffix()
    {
        // Values under 1000 print whole. Larger ones are divided by 1000 per suffix step and cut
        // to two decimals, so 12345 gives 12.34K and 1234567 gives 1.23M.
        Assert.Equal("1234", GameUtil.GetScoreString(1234));
        Assert.Equal("12.34K", GameUtil.GetScoreString(12345));
        Assert.Equal("1.23M", GameUtil.GetScoreString(1234567));
        Assert.Equal("1.23G", GameUtil.GetScoreString(1234567890));
        Assert.Equal("1.23T", GameUtil.GetScoreString(1234567890123));
    }

    [Fact]
    public void ShiftListRotatesRightByOne()
    {
        var list = new List<string> { "a", "b", "c" };
        // The last element moves to the front; a one-element list stays as it is.
        GameUtil.ShiftList(list);
        Assert.Equal(new[] { "c", "a", "b" }, list);
        var one = new List<int> { 7 };
        GameUtil.ShiftList(one);
        Assert.Equal(new[] { 7 }, one);
    }

    [Fact]
    public void DecompressInflatesZlibText()
    {
        // Host.Zip produces zlib data, and the accented character checks that the inflated bytes
        // are read back as UTF-8.
        Assert.Equal("héllo zlib", GameUtil.Decompress(Host.Zip(Encoding.UTF8.GetBytes("héllo zlib"))));
    }

    [Fact]
    public void CopyStreamStopsAtTheGivenLength()
    {
        var input = new MemoryStream(new byte[5000]);
        var output = new MemoryStream();
        // With a length, the copy stops after 2500 bytes and leaves the input positioned there.
        // Without one, the remaining 2500 bytes follow.
        GameUtil.CopyStream(input, output, 2500);
        Assert.Equal(2500, output.Length);
        Assert.Equal(2500, input.Position);
        GameUtil.CopyStream(input, output);
        Assert.Equal(5000, output.Length);
    }
}
