/*
 * Pairs a string value with a repeat count held in read-write properties that accept null or any
 * integer without checks.
 */
using System;
namespace lanbeRix
{
    class ItemInfo
    {
        private string _value;
        private int _repeatNum;
        public ItemInfo(String value)
        {
            Value = value;
            // The count starts at one, so a new item already stands for one occurrence of its
            // value.
            RepeatNum = 1;
        }
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
        public int RepeatNum
        {
            get { return _repeatNum; }
            set { _repeatNum = value; }
        }
    }
}
