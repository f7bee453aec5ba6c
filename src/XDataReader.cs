/*
 * Rebuilds a tree of XData records from a byte stream. Each record holds a varint field count and
 * a varint presence mask. For each set bit there is a type byte followed by that field's payload.
 * Nested records and record lists are read by calling ReadXData recursively, so a child is
 * consumed completely before the parent's next field. Init must supply the stream and the creator
 * first, because every record instance comes from the creator. Flush closes the stream, so reading
 * again needs a new Init.
 */
using System.Collections.Generic;
using System.IO;


namespace IxroLia
{
    /**
 * 注意！禁止读取头针
 */

    public class XDataReader
    {
        private Stream _stream;
        private IXDataCreator _xDataCreator;

        public XDataReader()
        {
        }

        public void Init(Stream stream, IXDataCreator dataCreator)
        {
            _stream = stream;
            _xDataCreator = dataCreator;
        }

        public void Flush()
        {
            // Flush closes the stream as well, so call it only after the last ReadXData.
            _stream.Flush();
            _stream.Close();
        }

        //注意第一个XData一定要整体保存，否则之后数据无法解析
        public XData ReadXData()
        {
            XData result = _xDataCreator.GetXData();
            int dataCount = (int) ReadIntVariant();
            // Bit i of this mask marks field i as present. For example, count 3 with flag 5
            // (binary 101) reads fields 0 and 2 and leaves field 1 unset.
            int flag = (int)ReadIntVariant();
            result.DataCount = dataCount;
            for (int i = 0; i < dataCount; i++)
            {
                if (XDataTools.CheckFlag(flag, i))
                {
                    // The type byte decides how many bytes the field's payload takes, so it must
                    // match what the writer produced or every later read is misaligned.
                    XDataType dataType = (XDataType)ReadByte();
                    switch (dataType)
                    {
                        case XDataType.Int:
                            {
                                int intValue = (int)ReadIntVariant();
                                result.SetInt(i, intValue);
                                break;
                            }
                        case XDataType.IntList:
                            {
                                int intListCount = (int)ReadIntVariant();
                                // The list is sized from the count read just before it, and then
                                // exactly that many varints are read.
                                List<int> intList = new List<int>(intListCount);
                                ReadIntList(intList, intListCount);
                                result.AddIntList(i, intList);
                                break;
                            }
                        case XDataType.XData:
                            {
                                // The recursion reads the child record's own count, mask and
                                // fields before control returns to this loop.
                                XData xData = ReadXData();
                                result.AddXData(i, xData);
                                break;
                            }
                        case XDataType.XDataList:
                            {
                                int xDataCount = (int)ReadIntVariant();
                                List<XData> xDataList = new List<XData>(xDataCount);
                                ReadXDataList(xDataList, xDataCount);
                                result.AddXDataList(i, xDataList);
                                break;
                            }
                        case XDataType.String:
                            break;
                        case XDataType.StringList:
                            break;
                    }
                }
            }
            return result;
        }

        private void ReadXDataList(List<XData> _list, int n)
        {
            for (int i = 0; i < n; i++)
            {
                _list.Add(ReadXData());
            }
        }

        private void ReadIntList(List<int> _list, int n)
        {
            for (int i = 0; i < n; i++)
            {
                _list.Add(ReadIntVariant());
            }
        }


        private int ReadByte()
        {
            // Stream.ReadByte returns the byte as 0–255, or -1 at the end of the stream.
            return _stream.ReadByte();
        }

        private int ReadIntVariant()
        {
            // Decodes a little-endian base-128 varint. Each byte gives its low 7 bits, lowest
            // group first, and a set high bit (0x80) means another byte follows. For example, the
            // bytes 0xAC 0x02 give 0x2C | (0x02 << 7) = 44 + 256 = 300.
            int value =  _stream.ReadByte();
            if ((value & 0x00000080) == 0)
            {
                return value;
            }

            value &= 0x0000007F;
            int temp = _stream.ReadByte();
            value |= (temp & 0x0000007F) << 7;
            if ((temp & 0x00000080) == 0)
            {
                return value;
            }

            temp = _stream.ReadByte();
            value |= (temp & 0x0000007F) << 14;
            if ((temp & 0x00000080) == 0)
            {
                return value;
            }

            temp = _stream.ReadByte();
            value |= (temp & 0x0000007F) << 21;

            if ((temp & 0x00000080) == 0)
            {
                return value;
            }

            temp = temp = _stream.ReadByte();
            // The fifth byte fills bits 28–31, and it is shifted whole rather than masked.
            value |= temp << 28;

            // The value is returned only if the fifth byte's upper four bits are clear. Otherwise
            // the method returns 0.
            if ((temp & 0x000000F0) == 0)
            {
                return value;
            }

            return 0;
        }
    }
}
