// Stand-in for the maker's GALREVAN framework (GALREVAN.Framework.Entities), which can't be had:
// the base classes and interfaces that src/ uses, each written from its callers.
namespace GALREVAN.Framework.Entities
{
    /// <summary>Base of the service's entities.</summary>
    public abstract class BaseEntity
    {
        /// <summary>The application that made the record.</summary>
        public virtual Guid ApplicationId { get; set; }
    }

    /// <summary>Base of an entity that keeps its metadata as text in MetadataContent.</summary>
    public abstract class BaseMetaContentEntity
    {
        public virtual string MetadataContent { get; set; }
    }

    public interface IBaseEntity
    {
    }

    public interface IApplicationEntity
    {
        Guid ApplicationId { get; set; }
    }

    public interface IIdEntity
    {
        Guid Id { get; set; }
    }

    public interface IStatusEntity
    {
        int Status { get; set; }
    }

    public interface IMetadataContent
    {
        string MetadataContent { get; set; }
    }

    public interface IMetadataContentObjs
    {
        List<Metadata.MetadataValue> MetadataContentObjs { get; set; }
    }

    /// <summary>The user a record belongs to, stored as JSON text.</summary>
    public class UserInfo
    {
        public Guid UserId { get; set; }
        public string Username { get; set; }
        public string UserFullname { get; set; }
    }
}

namespace GALREVAN.Framework.Entities.Enums
{
    public enum StatusEnum
    {
        Inactive = 0,
        Initialized = 1
    }
}

namespace GALREVAN.Framework.DB
{
    /// <summary>Base of a table class; src/ calls none of its members.</summary>
    public abstract class BaseTable<T>
    {
    }
}
