/*
 * Converts between model objects and key/value data. ObjectToDictionary turns any object's public
 * instance properties into a dictionary keyed by property name. ConvertToModelList builds one T
 * per DataTable row by matching column names to property names. Only int, DateTime and string
 * properties are filled from a row; properties of any other type keep the value new T() gave them.
 * Each table model inherits the generic base, so it gets a static list converter typed to itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

using Lu.Util;

namespace DAS_Models
{
    /// <summary>
    /// 模型基类：模型与字典之间的转换
    /// </summary>
    public class ModelBase
    {
        /// <summary>
        /// 对象转换为字段字典（键为属性名），leaveOut中的属性不转换；时间按 yyyy-MM-dd HH:mm:ss 保存
        /// </summary>
        public static Dictionary<string, object> ObjectToDictionary(object obj, List<string> leaveOut)
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            foreach (PropertyInfo p in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Names are matched case-sensitively by List.Contains, and a null leaveOut keeps
                // every property.
                if (leaveOut != null && leaveOut.Contains(p.Name)) continue;
                object value = p.GetValue(obj);
                // A DateTime is stored as text in a fixed format, while every other value, null
                // included, is stored unchanged.
                dic.Add(p.Name, value is DateTime dt ? dt.ToString("yyyy-MM-dd HH:mm:ss") : value);
            }
            return dic;
        }
    }

    /// <summary>
    /// 模型泛型基类：数据表转换为模型列表
    /// </summary>
    public class ModelBase<T> : ModelBase where T : new()
    {
        /// <summary>
        /// DataTable转换为模型列表，列名与属性名相同的才赋值
        /// </summary>
        public static List<T> ConvertToModelList(DataTable dt)
        {
            List<T> list = new List<T>();
            // A null table gives an empty list instead of throwing.
            if (dt == null) return list;
            // Property metadata is read once per call and reused for every row.
            PropertyInfo[] props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (DataRow dr in dt.Rows)
            {
                T model = new T();
                foreach (PropertyInfo p in props)
                {
                    // A column with no matching property is ignored. A property with no matching
                    // column, or with no setter, keeps its default.
                    if (!dt.Columns.Contains(p.Name) || !p.CanWrite) continue;
                    object value = dr[p.Name];
                    // A Nullable<int> property goes down the int branch, so it gets ToInt's
                    // result, the same as a plain int, and never a direct null.
                    Type type = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                    if (type == typeof(int)) p.SetValue(model, value.ToInt());
                    else if (type == typeof(DateTime)) p.SetValue(model, value.ToDate());
                    else if (type == typeof(string)) p.SetValue(model, value == DBNull.Value ? null : value.ToString());
                }
                list.Add(model);
            }
            return list;
        }
    }
}
