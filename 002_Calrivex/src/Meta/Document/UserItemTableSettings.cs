/*
 * Keeps the column headers, row headers and cell items of a user table as lists, and mirrors each
 * list as an array property.
 */
using System.Collections.Generic;
using System.Linq;
using Calrivex.Lib.Olap.Data;

namespace Calrivex.Meta.Document
{
    /// <summary>
    /// Для случая формирования пользовательской таблицы
    /// </summary>
    public class UserItemTableSettings
    {
        /// <summary>
        /// The field initializers have already run, so this body replaces each list with another
        /// empty one; a new instance always starts with three empty lists.
        /// </summary>
        public UserItemTableSettings()
        {
            ColumnItems = new List<UserHeaderItem>();
            RowItems = new List<UserHeaderItem>();
            UserItems = new List<UserItem>();
        }

        public List<UserHeaderItem> ColumnItems = new List<UserHeaderItem>();
        public List<UserHeaderItem> RowItems = new List<UserHeaderItem>();
        public List<UserItem> UserItems = new List<UserItem>();
        /// <summary>
        /// Reading copies the list into a new array, so writing into that array leaves ColumnItems
        /// unchanged; setting null throws from ToList.
        /// </summary>
        public UserHeaderItem[] ColumnItemsS { 
            get { return ColumnItems.ToArray();}
            set { ColumnItems = value.ToList(); }
        }
        public UserHeaderItem[] RowItemsS
        {
            get { return RowItems.ToArray(); }
            set { RowItems = value.ToList(); }
        }
        public UserItem[] UserItemsS
        {
            get { return UserItems.ToArray(); }
            set { UserItems = value.ToList(); }
        }
    }
}
