// Stand-in for the maker's GALREVAN framework (GALREVAN.Framework.Entities.Metadata), which can't
// be had: the data that the entities store as JSON text.
namespace GALREVAN.Framework.Entities.Metadata
{
    /// <summary>One label of a record.</summary>
    public class LabelsObj
    {
        public LabelsObj(string id, string name, string value)
        {
            Id = id;
            Name = name;
            Value = value;
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }

    /// <summary>One named field of a record's metadata.</summary>
    public class MetaField
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public string Value { get; set; }
    }

    /// <summary>One key and value of a record's metadata.</summary>
    public class MetadataValue
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
