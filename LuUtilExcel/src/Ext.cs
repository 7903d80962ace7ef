/*
 * Converts loosely typed values, such as database fields or text, into typed values, returning 0,
 * false or DateTime.MinValue instead of throwing. IsEmpty is the common first check. ToInt and
 * ToBool are built on ToDecimal. ToDataTable builds a table from a list by reflection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;

namespace Lu.Util
{
    /// <summary>
    /// 常用类型转换的扩展方法，转换失败时返回默认值，不抛出异常
    /// </summary>
    public static class Ext
    {
        /// <summary>
        /// 是否为空：null、DBNull、空白字符串
        /// </summary>
        public static bool IsEmpty(this object obj)
        {
            // Only null, DBNull and blank strings count; a non-string value such as 0 is not
            // empty.
            return obj == null || obj == DBNull.Value || (obj is string s && string.IsNullOrWhiteSpace(s));
        }

        /// <summary>
        /// 是否不为空
        /// </summary>
        public static bool IsNotEmpty(this object obj)
        {
            return !IsEmpty(obj);
        }

        /// <summary>
        /// 转换为整数，小数部分舍去，失败为0
        /// </summary>
        public static int ToInt(this object obj)
        {
            decimal value = ToDecimal(obj);
            // The range check comes before the cast, because an out-of-range decimal-to-int cast
            // throws; 3e9 gives 0, not int.MaxValue.
            if (value > int.MaxValue || value < int.MinValue) return 0;
            // Truncate rounds toward zero: 2.9 gives 2 and -2.7 gives -2.
            return (int)decimal.Truncate(value);
        }

        /// <summary>
        /// 转换为双精度数，失败为0
        /// </summary>
        public static double ToDouble(this object obj)
        {
            if (IsEmpty(obj)) return 0;
            // Non-string convertibles go through Convert: true gives 1, while a DateTime throws
            // and so yields 0.
            if (obj is IConvertible && !(obj is string))
            {
                try { return Convert.ToDouble(obj, CultureInfo.InvariantCulture); }
                catch { return 0; }
            }
            return double.TryParse(obj.ToString().Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double result) ? result : 0;
        }

        /// <summary>
        /// 转换为十进制数，失败为0
        /// </summary>
        public static decimal ToDecimal(this object obj)
        {
            if (IsEmpty(obj)) return 0;
            if (obj is IConvertible && !(obj is string))
            {
                try { return Convert.ToDecimal(obj, CultureInfo.InvariantCulture); }
                catch { return 0; }
            }
            // Float with invariant culture accepts "1.5e3" (1500) and "-0.25", but not "1,234" or
            // "1,5", which yield 0.
            return decimal.TryParse(obj.ToString().Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out decimal result) ? result : 0;
        }

        /// <summary>
        /// 转换为布尔值："1"、"true"（不区分大小写）和非零数值为true
        /// </summary>
        public static bool ToBool(this object obj)
        {
            if (IsEmpty(obj)) return false;
            if (obj is bool b) return b;
            string s = obj.ToString().Trim();
            if (s.Equals("true", StringComparison.OrdinalIgnoreCase)) return true;
            // Other values are true only when numeric and non-zero: "1" and "2.5" give true, while
            // "yes", "false" and "0" give false.
            return ToDecimal(obj) != 0;
        }

        /// <summary>
        /// 转换为日期，失败为DateTime.MinValue
        /// </summary>
        public static DateTime ToDate(this object obj)
        {
            if (IsEmpty(obj)) return DateTime.MinValue;
            if (obj is DateTime dt) return dt;
            // Unlike the numeric conversions, this parse uses the current culture.
            return DateTime.TryParse(obj.ToString().Trim(), out DateTime result) ? result : DateTime.MinValue;
        }

        /// <summary>
        /// 列表转换为DataTable：每个公共属性一列（列名和类型同属性），每项一行
        /// </summary>
        public static DataTable ToDataTable<T>(this List<T> list, Func<T, object[]> func)
        {
            DataTable dt = new DataTable(typeof(T).Name);
            PropertyInfo[] props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (PropertyInfo p in props)
            {
                // A Nullable property gets a column of its underlying type, so an int? property
                // makes an int column.
                dt.Columns.Add(p.Name, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType);
            }
            foreach (T item in list)
            {
                DataRow dr = dt.NewRow();
                foreach (PropertyInfo p in props)
                {
                    // Null property values are stored as DBNull, because a DataRow does not accept
                    // null.
                    dr[p.Name] = p.GetValue(item) ?? DBNull.Value;
                }
                dt.Rows.Add(dr);
            }
            return dt;
        }
    }
}
