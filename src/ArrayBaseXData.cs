/*
 * Stores a record's fields as int slots. A slot holds either a plain int or a 1-based index into
 * one of three side lists: single XData, int lists or XData lists. Each Add method appends to its
 * list and writes the new list count into the slot. The matching Get method reads the slot back
 * and returns null for 0 or any out-of-range index. DataCount must be set before SetInt or any Add
 * call, because its setter allocates the slot array.
 */
using System;
using System.Collections.Generic;

namespace IxroLia
{
    public class ArrayBaseXData : XData
    {
        private int _dataCount;

        private int[] _Data;

        private List<XData> _xDatas;

        private List<List<int>> _intArrayDatas;

        private List<List<XData>> _xArrayDatas;

        public ArrayBaseXData() { }

        public int GetInt(int index)
        {
            // An out-of-range index reads as 0, which the list lookups below treat as "no entry".
            if (index < 0 || index >= GetDataCount())
            {
                return 0;
            }
            return this._Data[index];
        }

        public XData GetXData(int index)
        {
            if (this._xDatas == null)
            {
                return null;
            }
            // The slot value is a 1-based list position. For example, after two AddXData calls, a
            // slot holding 2 returns _xDatas[1], while 0 returns null.
            index = GetInt(index);
            if (index <= 0 || index > this._xDatas.Count)
            {
                return null;
            }
            return this._xDatas[index - 1];
        }

        public List<int> GetIntList(int index)
        {
            if (this._intArrayDatas == null)
            {
                return null;
            }
            index = GetInt(index);
            if (index <= 0 || index > this._intArrayDatas.Count)
            {
                return null;
            }
            return this._intArrayDatas[index - 1];
        }

        public List<XData> GetXDataList(int index)
        {
            if (this._xArrayDatas == null)
            {
                return null;
            }
            index = GetInt(index);
            if (index <= 0 || index > this._xArrayDatas.Count)
            {
                return null;
            }
            return this._xArrayDatas[index - 1];
        }

        public int DataCount
        {
            get
            {
                return this._dataCount;
            }
            set
            {
                this._dataCount = value;
                // Reassigning DataCount allocates a fresh zeroed array, discarding every slot
                // already written; the side lists are kept.
                this._Data = new int[this._dataCount];
            }
        }

        public void SetInt(int index, int value)
        {
            // No bounds check: an index outside DataCount throws, as does any call made before
            // DataCount is set.
            this._Data[index] = value;
        }

        public void AddIntList(int index, List<int> inputList)
        {
            if (this._intArrayDatas == null)
            {
                this._intArrayDatas = new List<List<int>>();
            }
            this._intArrayDatas.Add(inputList);
            // Because the slot receives the count after Add, the value is the entry's 1-based
            // position, matching GetIntList's index - 1.
            SetInt(index, this._intArrayDatas.Count);
        }

        public void AddXData(int index, XData data)
        {
            if (this._xDatas == null)
            {
                this._xDatas = new List<XData>();
            }
            this._xDatas.Add(data);
            SetInt(index, this._xDatas.Count);
        }

        public void AddXDataList(int index, List<XData> xDatas)
        {
            if (this._xArrayDatas == null)
            {
                this._xArrayDatas = new List<List<XData>>();
            }
            this._xArrayDatas.Add(xDatas);
            SetInt(index, this._xArrayDatas.Count);
        }

        public int GetDataCount()
        {
            return _dataCount;
        }
    }
}
