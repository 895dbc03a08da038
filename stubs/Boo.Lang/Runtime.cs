// Working replacement for the called members of the UnityScript runtime (Boo.Lang and
// UnityScript.Lang), which no registry serves. Only what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>UnityScript's "==": numbers compare by value whatever their boxed type.</summary>
        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (lhs == null || rhs == null) return lhs == rhs;
            if (IsNumber(lhs) && IsNumber(rhs))
                return Convert.ToDouble(lhs, CultureInfo.InvariantCulture) == Convert.ToDouble(rhs, CultureInfo.InvariantCulture);
            return lhs.Equals(rhs);
        }

        public static int UnboxInt32(object value)
        {
            return Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        static bool IsNumber(object value)
        {
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
                case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
                case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
                    return true;
            }
            return false;
        }
    }
}

namespace UnityScript.Lang
{
    /// <summary>UnityScript's growable untyped Array.</summary>
    public class Array
    {
        readonly List<object> items = new List<object>();

        public Array()
        {
        }

        public Array(params object[] values)
        {
            items.AddRange(values);
        }

        public int length
        {
            get { return items.Count; }
        }

        public object this[int index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }

        public int Push(object value)
        {
            items.Add(value);
            return items.Count;
        }

        public void RemoveAt(int index)
        {
            items.RemoveAt(index);
        }

        public override string ToString()
        {
            return string.Join(",", items.ConvertAll(i => Convert.ToString(i, CultureInfo.InvariantCulture)));
        }
    }

    public static class UnityBuiltins
    {
        /// <summary>JavaScript's parseInt: the leading integer of the text, 0 when there is none.</summary>
        public static int parseInt(string value)
        {
            string s = value.Trim();
            int end = 0;
            if (end < s.Length && (s[end] == '-' || s[end] == '+')) end++;
            while (end < s.Length && char.IsDigit(s[end])) end++;
            int result;
            return int.TryParse(s.Substring(0, end), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
        }
    }
}
