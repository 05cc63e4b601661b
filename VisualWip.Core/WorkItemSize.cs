namespace VisualWip.Core
{
    /// <summary>
    /// The size a work item is shown in; sizes are equal when their names are.
    /// </summary>
    public class WorkItemSize
    {
        public static readonly WorkItemSize Large = new WorkItemSize { Name = "Large" };
        public static readonly WorkItemSize Medium = new WorkItemSize { Name = "Medium" };
        public static readonly WorkItemSize Small = new WorkItemSize { Name = "Small" };

        public string Name { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as WorkItemSize;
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
