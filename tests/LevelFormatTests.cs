/*
 * Feeds a hand-built byte stream through XDataReader and checks that nested records, int lists and
 * record lists come back field by field.
 */
using System.IO;
using IxroLia;
using Xunit;

namespace Tests
{
    public class LevelFormatTests
    {
        [Fact]
        public void XDataReaderReadsNestedRecordsAndLists()
        {
            // record: 4 fields, flag 0b1011 (field 2 absent): int 300, int list [1, 2], -, list of two records
            var bytes = new byte[]
            {
                4, 0x0B,
                (byte)XDataType.Int, 0xAC, 0x02,
                (byte)XDataType.IntList, 2, 1, 2,
                (byte)XDataType.XDataList, 2,
                    1, 1, (byte)XDataType.Int, 7,
                    1, 1, (byte)XDataType.XData, 1, 1, (byte)XDataType.Int, 9,
            };
            var reader = new XDataReader();
            reader.Init(new MemoryStream(bytes), new DfaultXDataCreator());
            XData root = reader.ReadXData();

            // DataCount is 4 although flag 0x0B leaves field 2 absent, so absent fields still
            // count.
            Assert.Equal(4, root.DataCount);
            // The bytes 0xAC 0x02 read as 300 in base-128 form: 0x2C + 2 × 128.
            Assert.Equal(300, root.GetInt(0));
            Assert.Equal(new[] { 1, 2 }, root.GetIntList(1));
            var list = root.GetXDataList(3);
            Assert.Equal(2, list.Count);
            Assert.Equal(7, list[0].GetInt(0));
            // The second list entry holds a further record whose only field is 9.
            Assert.Equal(9, list[1].GetXData(0).GetInt(0));
        }
    }
}
