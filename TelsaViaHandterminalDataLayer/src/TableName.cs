/*
 * Row type with one lowercase name property that receives a table name.
 */
using SQLite;

namespace TelsaVia.Handterminal.DataLayer
{
    class TableName
    {
        public string name { get; set; }
    }
}
