using System.Runtime.InteropServices;
using FenneVo;
using Xunit;

public class LanvatiaConverterTests
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    struct Row
    {
        public int nUID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 31)]
        public string szName;
        public byte byJob;
    }

    [Fact]
    public void PacksRecordsAndReadsThemBack()
    {
        var a = LanvatiaConverter.StructureToByte(new Row { nUID = 7, szName = "Sword", byJob = 1 });
        var b = LanvatiaConverter.StructureToByte(new Row { nUID = 8, szName = "Bow", byJob = 2 });
        var rows = LanvatiaConverter.ByteToStruct<Row>([.. a, .. b]);
        Assert.Equal(2, rows.Length);
        Assert.Equal("Bow", rows[1].szName);
        Assert.Equal(2, rows[1].byJob);
    }
}
