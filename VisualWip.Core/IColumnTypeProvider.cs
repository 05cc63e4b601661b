/*
 * Supplies the column types that a column's settings can be given.
 */
using System.Collections.Generic;

namespace VisualWip.Core
{
    public interface IColumnTypeProvider
    {
        IEnumerable<ColumnType> GetColumnTypes();
    }
}
