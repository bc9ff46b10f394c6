using System;
using System.Collections.Generic;
using Calrivex.Lib.Configuration;

namespace Calrivex.Meta.Document
{
    /// <summary>
    /// Определяет определения системных мер, на которые ссылается отобажение.
    /// </summary>
    public class QueryAxes: Calrivex.Lib.Configuration.GenericConfiguration
    {
        #region Свойства

        /// <summary>
        /// Коллекция системных мер, которые определяют колонки.
        /// Не может быть пустой.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual IList<QueryAxisMember> ColumnAxisMembers { 
            // Like every property here, this reads from the GenericConfiguration value store under
            // a string key. Renaming the key string, but not the property, changes what gets
            // stored and printed.
            get { return GetValue<IList<QueryAxisMember>>("ColumnAxisMembers"); }
            set{ SetValue("ColumnAxisMembers", value);}
        }
        /// <summary>
        /// Коллекция системных мер, которые определяют строки.
        /// Не может быть пустой.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual IList<QueryAxisMember> RowAxisMembers
        {
            get { return GetValue<IList<QueryAxisMember>>("RowAxisMembers"); }
            set{ SetValue("RowAxisMembers", value);}
        }
        /// <summary>
        /// Коллекция системных мер, которые определяют фильтрацию.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual IList<QueryAxisMember> FilterAxisMembers 
        {
            get { return GetValue<IList<QueryAxisMember>>("FilterAxisMembers"); }
            set{ SetValue("FilterAxisMembers", value);}
        }
        /// <summary>
        /// Коллекция системных мер, которые определяют данные.
        /// Не может быть пустой
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual IList<QueryAxisMember> DataAxisMembers
        {
            get { return GetValue<IList<QueryAxisMember>>("DataAxisMembers"); }
            set{ SetValue("DataAxisMembers", value);}
        }
        /// <summary>
        /// Коллекция агрегирующих функций к соответсвующим мерам columnAxisMembers по оси колонок.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual IList<Function> ColumnAxisFunctions
        {
            get { return GetValue<IList<Function>>("ColumnAxisFunctions"); }
            set{ SetValue("ColumnAxisFunctions", value);}
        }
        /// <summary>
        /// Коллекция агрегирующих функций к соответсвующим мерам rowAxisMembers по оси строк.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual IList<Function> RowAxisFunctions
        {
            get { return GetValue<IList<Function>>("RowAxisFunctions"); }
            set{ SetValue("RowAxisFunctions", value);}
        }
        /// <summary>
        /// Коллекция агрегирующих функций к соответсвующим мерам filterAxisMembers фильтровальной оси.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual IList<Function> FilterAxisFunctions
        {
            get { return GetValue<IList<Function>>("FilterAxisFunctions"); }
            set{ SetValue("FilterAxisFunctions", value);}
        }
        /// <summary>
        /// Коллекция агрегирующих функций к соответсвующим мерам dataAxisMembers по оси данных.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual IList<Function> DataAxisFunctions
        {
            get { return GetValue<IList<Function>>("DataAxisFunctions"); }
            set{ SetValue("DataAxisFunctions", value);}
        }
        /// <summary>
        /// Точка расширения задающая параметры парсера результирующего запроса для строк.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual string RowParserMemberProperties
        {
            get { return GetValue<string>("RowParserMemberProperties"); }
            set{ SetValue("RowParserMemberProperties", value);}
        }
        /// <summary>
        /// Точка расширения задающая параметры парсера результирующего запроса для колонок.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual string ColumnParserMemberProperties
        {
            get { return GetValue<string>("ColumnParserMemberProperties"); }
            set{ SetValue("ColumnParserMemberProperties", value);}
        }
        /// <summary>
        /// Коллекция функций иерархий для оси колонок.
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual IList<HierarchyFunctions> ColumnHierarchyFunctions
        {
            get { return GetValue<IList<HierarchyFunctions>>("ColumnHierarchyFunctions"); }
            set{ SetValue("ColumnHierarchyFunctions", value);}
        }
        /// <summary>
        /// Коллекция функций иерархий для оси строк.     
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual IList<HierarchyFunctions> RowHierarchyFunctions
        {
            get { return GetValue<IList<HierarchyFunctions>>("RowHierarchyFunctions"); }
            set{ SetValue("RowHierarchyFunctions", value);}
        }
        /// <summary>
        /// Определяет использовать ли CrossProduct для формирования содержимого оси колонок (только в случае множественной иерархии).
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual bool UseGenerateColumns
        {
            // Per the summary, this takes effect only when the axis has more than one hierarchy.
            get { return GetValue<bool>("UseGenerateColumns"); }
            set{ SetValue("UseGenerateColumns", value);}
        }
        /// <summary>
        /// Определяет использовать ли CrossProduct для формирования содержимого оси строк (только в случае множественной иерархии).
        /// </summary>
        [CalrivexIgnoreProperty]
        public virtual bool UseGenerateRows
        {
            get { return GetValue<bool>("UseGenerateRows"); }
            set{ SetValue("UseGenerateRows", value);}
        }

        #region Переопределения


        /// <summary>
        /// Lists of members, functions and hierarchy functions print as the key, then each item as
        /// "[i]:" plus the item text, joined by ", " and ended by ";". A two-item list gives
        /// "Key:\r\n[0]:\r\n a, [1]:\r\n b;\r\n". An empty list prints just the key followed by
        /// ";". Null values are skipped entirely.
        /// </summary>
        public override string ToString()
        {
            String output = String.Empty;
            // Keys are listed in whatever order the Values dictionary yields them, so this output
            // cannot be relied on to keep a stable property order.
            foreach (string key in Values.Keys)
                if (Values[key] == null)
                    continue;
                else if (Values[key] is IList<QueryAxisMember>)
                {
                    output += String.Format("{0}:\r\n", key);
                    int c = ((IList<QueryAxisMember>)Values[key]).Count;
                    // The loop stops one short of the end so that the last item can take ";"
                    // instead of ", ". With a count of 1 the loop does not run, and only the tail
                    // line prints.
                    for (int i = 0; i < c-1; i++)
                        output += String.Format("[{0}]:\r\n {1}, ", i, ((IList<QueryAxisMember>)Values[key])[i].ToString());
                    // Guarding on c <= 0 keeps an empty list from indexing at -1.
                    output += c <= 0 ? ";\r\n" : String.Format("[{0}]:\r\n {1};\r\n", c - 1, ((IList<QueryAxisMember>)Values[key])[c - 1].ToString());
                }
                else if (Values[key] is IList<Function>)
                {
                    // This branch matches the QueryAxisMember branch, but for aggregate functions.
                    output += String.Format("{0}:\r\n", key);
                    int c = ((IList<Function>)Values[key]).Count;
                    for (int i = 0; i < c -1; i++)
                        output += String.Format("[{0}]:\r\n {1}, ", i, ((IList<Function>)Values[key])[i].ToString());
                    output += c <= 0 ? ";\r\n" : String.Format("[{0}]:\r\n {1};\r\n", c - 1, ((IList<Function>)Values[key])[c - 1].ToString());
                }
                else if (Values[key] is IList<HierarchyFunctions>)
                {
                    // This branch does the same for hierarchy functions.
                    output += String.Format("{0}:\r\n", key);
                    int c = ((IList<HierarchyFunctions>)Values[key]).Count;
                    for (int i = 0; i < c - 1; i++)
                        output += String.Format("[{0}]:\r\n {1}, ", i, ((IList<HierarchyFunctions>)Values[key])[i].ToString());
                    output += c <= 0 ? ";\r\n" : String.Format("[{0}]:\r\n {1};\r\n", c - 1, ((IList<HierarchyFunctions>)Values[key])[c - 1].ToString());
                }
                else
                    output += String.Format("{0}:{1};\r\n", key, Values[key].ToString());
            return output;
        }
        #endregion

        #endregion

    }
}
