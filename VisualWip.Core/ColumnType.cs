namespace VisualWip.Core
{
    /// <summary>
    /// The kind of stage a column shows; types are equal when their names are.
    /// </summary>
    public class ColumnType
    {
        public string Name { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as ColumnType;
            return other != null && other.Name == Name;
        }

        public override int GetHashCode()
        {
            return Name != null ? Name.GetHashCode() : 0;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
