/*
 * Gives the fixed Queue, Doing and Done types as new objects on each call; they match others by
 * name.
 */
using System.Collections.Generic;

namespace VisualWip.Core
{
    public class StaticColumnTypeProvider : IColumnTypeProvider
    {
        public IEnumerable<ColumnType> GetColumnTypes()
        {
            return new[] { new ColumnType { Name = "Queue" }, new ColumnType { Name = "Doing" }, new ColumnType { Name = "Done" } };
        }
    }
}
