/*
 * Checks the binary record reader, table loading, level detail lookup, cell group setup and two UI
 * text formatters against input built by hand. Varint and Rec build XData records. Str and the
 * local Table build length-prefixed table files. Bundle makes a fresh temporary folder for
 * SceneData and ConfCash to load from. Tests that change static ConfCash state or the current
 * culture restore it in finally blocks, so other tests see it unchanged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using IxroLia;
using UnityEngine;
using Xunit;

namespace Tests
{
    // In-process checks of the first commit's rules that the job tests rest on.
    public class RuleTests
    {
        // XData record as make_data.py writes it: field count, presence flag, then typed fields.
        // A field is null (absent), int, int[] (int list), byte[] (a record) or byte[][] (a record list).
        static byte[] Varint(int v)
        {
            var o = new List<byte>();
            // Seven bits per byte, low group first, with the high bit set on every byte but the
            // last. The int is taken as uint, so negatives take five bytes: 300 gives AC 02, and
            // -1 gives FF FF FF FF 0F.
            for (uint u = (uint)v; ; u >>= 7)
            {
                if (u < 0x80) { o.Add((byte)u); return o.ToArray(); }
                o.Add((byte)(u & 0x7F | 0x80));
            }
        }

        /// <summary>
        /// Bit i of the flag marks field i as present, so null fields add no body bytes. For
        /// example, Rec(5, null, 6) writes 3, flag 5, then tag 0 with 5 and tag 0 with 6. Nested
        /// records go in as whole Rec output with no length prefix.
        /// </summary>
        static byte[] Rec(params object[] fields)
        {
            int flag = 0;
            var body = new List<byte>();
            for (int i = 0; i < fields.Length; i++)
            {
                if (fields[i] == null) continue;
                flag |= 1 << i;
                switch (fields[i])
                {
                    case int n: body.Add(0); body.AddRange(Varint(n)); break;
                    case int[] l: body.Add(1); body.AddRange(Varint(l.Length)); foreach (int x in l) body.AddRange(Varint(x)); break;
                    case byte[] r: body.Add(2); body.AddRange(r); break;
                    case byte[][] rs: body.Add(3); body.AddRange(Varint(rs.Length)); foreach (var r in rs) body.AddRange(r); break;
                }
            }
            return Varint(fields.Length).Concat(Varint(flag)).Concat(body).ToArray();
        }

        static XData Read(byte[] bytes)
        {
            var reader = new XDataReader();
            reader.Init(new MemoryStream(bytes), new DfaultXDataCreator());
            return reader.ReadXData();
        }

        [Fact]
        public void VarintsOfFourAndFiveBytesDecodeAndAnOverlongFifthByteGivesZero()
        {
            // Flag 0x3F marks all six fields present. The fifth byte carries bits 28 to 31, so
            // 0x08 sets only bit 31 and gives int.MinValue. 0x1F has bits past 32, and the test
            // expects 0 with all five bytes still consumed, so the last field reads 7.
            XData d = Read(new byte[]
            {
                6, 0x3F,
                (byte)XDataType.Int, 0xFF, 0xFF, 0xFF, 0x7F,        // 2^28 - 1
                (byte)XDataType.Int, 0xFF, 0xFF, 0xFF, 0xFF, 0x07,  // int.MaxValue
                (byte)XDataType.Int, 0xFF, 0xFF, 0xFF, 0xFF, 0x0F,  // -1, as make_data.py writes negatives
                (byte)XDataType.Int, 0x80, 0x80, 0x80, 0x80, 0x08,  // int.MinValue
                (byte)XDataType.Int, 0xFF, 0xFF, 0xFF, 0xFF, 0x1F,  // bits past 32: invalid
                (byte)XDataType.Int, 7,                             // still in step after the invalid one
            });
            Assert.Equal(new[] { 0x0FFFFFFF, int.MaxValue, -1, int.MinValue, 0, 7 }, Enumerable.Range(0, 6).Select(d.GetInt));
        }

        [Fact]
        public void HundredthsShowAsYuanWithOnlyTheDecimalsNeeded()
        {
            var culture = CultureInfo.CurrentCulture;
            // Invariant culture makes the decimal point '.'. The finally block puts the old
            // culture back even if an assertion throws.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                var cases = new[] { (0, "0"), (7, "0.07"), (105, "1.05"), (150, "1.5"), (200, "2"), (99999, "999.99"), (100000, "1000") };
                Assert.All(cases, c => Assert.Equal(c.Item2, UITool.GetHundredStr(c.Item1)));
            }
            finally { CultureInfo.CurrentCulture = culture; }
        }

        [Fact]
        public void TimeLeftDropsZeroHoursAndRoundsADayOrMoreUpToWholeDays()
        {
            // Under an hour gives mm:ss and under a day gives hh:mm:ss. From 86400 seconds on,
            // only whole days rounded up are shown, so 86401 and 90000 both give 2. The second
            // argument is the separator and the third adds the prefix.
            Assert.Equal("00:00", UITool.FormatTimeLeft(0));
            Assert.Equal("00:59", UITool.FormatTimeLeft(59));
            Assert.Equal("59:59", UITool.FormatTimeLeft(3599));
            Assert.Equal("01:00:00", UITool.FormatTimeLeft(3600));
            Assert.Equal("01-01-01", UITool.FormatTimeLeft(3661, "-"));
            Assert.Equal("23:59:59", UITool.FormatTimeLeft(86399));
            Assert.Equal("1天", UITool.FormatTimeLeft(86400));
            Assert.Equal("2天", UITool.FormatTimeLeft(86401));
            Assert.Equal("剩余2天", UITool.FormatTimeLeft(90000, ":", true));
        }

        /// <summary>
        /// The ushort byte count followed by UTF-8 bytes is the string form used for flags, column
        /// names, types and cells.
        /// </summary>
        static void Str(BinaryWriter w, string s) { var b = Encoding.UTF8.GetBytes(s); w.Write((ushort)b.Length); w.Write(b); }

        // A folder bundle of its own (the stand-in caches text assets by path).
        static (string dir, AssetBundleData data) Bundle()
        {
            // A new folder on every call keeps an earlier call's file of the same name from being
            // picked up.
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "rules-" + Guid.NewGuid().ToString("N"))).FullName;
            return (dir, new AssetBundleData("data", AssetBundle.LoadFromFile(dir), null));
        }

        [Fact]
        public void TableColumnsTheClassDoesNotKnowAreSkippedAndAWrongFlagLoadsNothing()
        {
            // ConfCash is expected to fill only id, name, stageOpen, money, limitTimes and
            // percent. The reader has to step past note, tags and hidden so that later columns
            // stay aligned.
            var cols = new[] { ("id", "int"), ("note", "string"), ("name", "string"), ("tags", "int[]"), ("stageOpen", "int"),
                               ("money", "int"), ("limitTimes", "int"), ("percent", "int"), ("hidden", "bool") };
            AssetBundleData Table(string flag)
            {
                var ms = new MemoryStream();
                var w = new BinaryWriter(ms);
                // The layout is an int, the flag string, a short column count, name and type
                // pairs, an int row count, then rows in column order.
                w.Write(1); Str(w, flag); w.Write((short)cols.Length);
                foreach (var (n, t) in cols) { Str(w, n); Str(w, t); }
                w.Write(2);
                foreach (int id in new[] { 1, 2 })
                {
                    // An int[] cell is a short count followed by ints, so row 1 has one -9 and row
                    // 2 has two.
                    w.Write(id); Str(w, "note" + id); Str(w, "cash_" + id); w.Write((short)id);
                    for (int i = 0; i < id; i++) w.Write(-9);
                    w.Write(id * 3); w.Write(id * 100); w.Write(1); w.Write(id * 50); w.Write((byte)1);
                }
                var b = Bundle();
                File.WriteAllBytes(Path.Combine(b.dir, "cash.bytes"), ms.ToArray());
                return b.data;
            }
            // ConfCash is static, so it is cleared before and after the test.
            ConfCash.Clear();
            try
            {
                // A flag other than ConfCash must leave resLoaded false and the array empty.
                ConfCash.Load(Table("ConfOther"));
                Assert.False(ConfCash.resLoaded);
                Assert.Empty(ConfCash.array);

                ConfCash.Load(Table("ConfCash"));
                Assert.True(ConfCash.resLoaded);
                Assert.Equal(new[] { (1, "cash_1", 3, 100, 1, 50), (2, "cash_2", 6, 200, 1, 100) },
                    ConfCash.array.Select(c => (c.id, c.name, c.stageOpen, c.money, c.limitTimes, c.percent)));
                Assert.Equal("cash_2", ConfCash.Get(2).name);
                Assert.Null(ConfCash.Get(3));
            }
            finally { ConfCash.Clear(); }
        }

        [Fact]
        public void LevelDetailsAreKeyValuePairsAndTheScreenMoveCountFallsBackToTwo()
        {
            var (dir, data) = Bundle();
            // The level has eleven fields, and the last one, details, is a flat int list. Passing
            // null leaves that field absent.
            byte[] Level(int[] details) => Rec(7, 7, 20, new byte[0][], new byte[0][], new byte[0][], new[] { 1, 2, 3 }, 0, 1, 0, details);
            int Moves(int n, int[] details)
            {
                File.WriteAllBytes(Path.Combine(dir, n + ".txt"), Level(details));
                var scene = new SceneData();
                scene.Init(n);
                scene.LoadLevelByAsset(data);
                return scene.GetScreenMoveCount();
            }
            // Key 2 (TargetMoveCount) also appears as the value of key 0: only even slots are keys.
            Assert.Equal(4, Moves(1, new[] { (int)SceneDetailType.RatRateMin, 2, (int)SceneDetailType.TargetMoveCount, 4 }));
            // A TargetMoveCount of 0, a missing key and absent details all fall back to 2.
            Assert.Equal(2, Moves(2, new[] { (int)SceneDetailType.TargetMoveCount, 0 }));
            Assert.Equal(2, Moves(3, new[] { (int)SceneDetailType.ExParam, 9 }));
            Assert.Equal(2, Moves(4, null));
        }

        [Fact]
        public void GroupConfigClampsRatiosBuildsRunningWeightsAndReadsConditionTriples()
        {
            var g = new CellGroup();
            // The fields are groupId, ratio, maxGenPreTurn, items, conditions, dropInterval,
            // dropPositions and two flags. Each item is a tileId, a ratio and an optional detail
            // list. The seven condition ints make two triples, and the leftover 7 is dropped.
            Read(Rec(11, 150, 2, new[] { Rec(1, 2), Rec(2, 3), Rec(3, 0, new[] { 7, 8 }) },
                     new[] { 1, 2, 3, 4, 5, 6, 7 }, 4, new[] { 0, 3 }, 1, 0)).ToCellGroup(g);
            // Ratio 150 is clamped to 100, and the flags 1 and 0 become true and false.
            Assert.Equal((11, 100, 2, 4, true, false), (g.groupId, g.ratio, g.maxGenPreTurn, g.dropInterval, g.isDropGroup, g.StopWhenGoalComplete));
            Assert.Equal(new[] { TileId.SolidColor1, TileId.SolidColor2, TileId.SolidColor3 }, g.items.Select(i => i.tileId));
            // These are running sums of item ratios, with the third item's zero ratio counted as
            // 1: 2, then 2+3=5, then 5+1=6.
            Assert.Equal(new[] { 2, 5, 6 }, g._weights);
            Assert.Equal(new[] { 7, 8 }, g.items[2].detail.detailData);
            Assert.Null(g.items[0].detail);
            Assert.Equal(new[] { (1, 2, 3), (4, 5, 6) }, g.conditions.Select(c => (c.itemType, (int)c.cons, c.itemCout)));
            Assert.Equal(new[] { 0, 3 }, g.dropPositions);

            // Equal ratios are spread evenly over 100; a negative group ratio becomes 1; no conditions or drop list.
            var e = new CellGroup();
            Read(Rec(12, -5, 0, new[] { Rec(1, 25), Rec(2, 25), Rec(3, 25) })).ToCellGroup(e);
            Assert.Equal(1, e.ratio);
            // Integer 100/3 gives 33 per item, summed to 33, 66 and 99.
            Assert.Equal(new[] { 33, 66, 99 }, e._weights);
            Assert.Null(e.conditions);
            Assert.Null(e.dropPositions);
        }
    }
}
