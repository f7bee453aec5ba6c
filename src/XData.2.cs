/*
 * Declares a container whose values are read and written by integer slot index, and an enum naming
 * slot value kinds. XDataType sets None to -1, so its default value of 0 is Int, not None.
 */
using System.Collections.Generic;

namespace IxroLia
{
    public interface XData
    {
        XData GetXData(int index);
        int GetInt(int index);
        List<int> GetIntList(int index);
        List<XData> GetXDataList(int index);
        void SetInt(int index, int value);
        void AddIntList(int index, List<int> inputList);
        void AddXData(int index, XData data);
        void AddXDataList(int index, List<XData> xDatas);
        int DataCount { get; set; }
    }

    public enum XDataType
    {
        None = -1,
        Int = 0,
        IntList = 1,
        XData = 2,
        XDataList = 3,
        String = 4,
        StringList = 5,
        Float = 6,
        FloatList = 7,
    }
}
