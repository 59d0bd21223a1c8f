// Stand-in for the phone's local database engine (System.Data.Linq): it can't be had here, so a
// database is a plain file in isolated storage with a line per mapped table. It keeps no rows.
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;
using System.Data.Linq.Mapping;

namespace System.Data.Linq
{
    public class DataContext
    {
        readonly string file;

        /// <summary>Takes the file from "DataSource=isostore:/F".</summary>
        public DataContext(string fileOrServerOrConnection)
        {
            file = fileOrServerOrConnection.Substring(fileOrServerOrConnection.IndexOf("isostore:/") + 10);
        }

        public bool DatabaseExists() => IsolatedStorageFile.GetUserStoreForApplication().FileExists(file);

        /// <summary>Writes "Table: Column, ..." for each Table&lt;T&gt; field of the context, from T's mapping.</summary>
        public void CreateDatabase()
        {
            using var writer = new StreamWriter(IsolatedStorageFile.GetUserStoreForApplication().CreateFile(file));
            foreach (var row in GetType().GetFields().Select(f => f.FieldType).Where(t => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Table<>)).Select(t => t.GetGenericArguments()[0]))
            {
                var columns = row.GetProperties().Where(p => p.GetCustomAttribute<ColumnAttribute>() != null).Select(p => p.GetCustomAttribute<ColumnAttribute>().Name ?? p.Name);
                writer.WriteLine((row.GetCustomAttribute<TableAttribute>()?.Name ?? row.Name) + ": " + string.Join(", ", columns));
            }
        }
    }

    public class Table<TEntity>
    {
    }
}

namespace System.Data.Linq.Mapping
{
    [AttributeUsage(AttributeTargets.Class)]
    public class TableAttribute : Attribute
    {
        public string Name { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class ColumnAttribute : Attribute
    {
        public string Name { get; set; }
        public bool IsPrimaryKey { get; set; }
        public bool IsDbGenerated { get; set; }
        public string DbType { get; set; }
    }
}
