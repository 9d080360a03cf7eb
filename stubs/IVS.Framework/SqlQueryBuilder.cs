// Stand-in for the maker's data framework IVS.Framework: builds an SQL text and its parameters.
// Every call appends where the text ends at that moment.
using System.Collections.Generic;
using System.Text;
using IVS.Framework.Entities.Enums;

namespace IVS.Framework.Data.DataContext
{
    public class SqlQueryBuilder
    {
        private readonly StringBuilder text = new StringBuilder();
        private bool groupOpened;

        public Dictionary<string, object> Parameters { get; } = new Dictionary<string, object>();

        internal string Text => text.ToString();

        public void AddQuery(string query) => text.Append(query);

        public void AddWhere(LogicOperator op, string field, Comparison comparison, object value, string paramName, DataType type)
        {
            text.Append(groupOpened ? " " : op == LogicOperator.Or ? " OR " : " AND ");
            groupOpened = false;
            text.Append(field);
            if (comparison == Comparison.In)
            {
                var names = new List<string>();
                foreach (var item in value.ToString().Split(','))
                {
                    string name = "@in" + Parameters.Count;
                    Parameters[name] = item.Trim();
                    names.Add(name);
                }
                text.Append(" IN (").Append(string.Join(", ", names)).Append(')');
                return;
            }
            text.Append(comparison == Comparison.Like ? " LIKE " : " = ").Append(paramName);
            Parameters[paramName] = value;
        }

        public void BeginCondtionGroup(LogicOperator op)
        {
            text.Append(op == LogicOperator.Or ? " OR (" : " AND (");
            groupOpened = true;
        }

        public void EndCondtionGroup() => text.Append(')');

        public void AddGroupBy(string fields) => text.Append(" GROUP BY ").Append(fields);

        public void AddOrderBy(string fields, Sorting sorting) =>
            text.Append(" ORDER BY ").Append(fields).Append(sorting == Sorting.Desc ? " DESC" : " ASC");
    }

    public static class SqlFunction
    {
        /// <summary>Quotes a column name for MariaDB/MySQL.</summary>
        public static string SpecialFieldName(string name) => "`" + name + "`";
    }
}
