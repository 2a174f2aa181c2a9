// Stand-in for the maker's GALREVAN framework (GALREVAN.Framework.Entities.Interfaces), which
// can't be had: each interface declares the member its name names, as src/ holds it.
using GALREVAN.Framework.Entities.Metadata;

namespace GALREVAN.Framework.Entities.Interfaces
{
    public interface INameEntity
    {
        string Name { get; set; }
    }

    public interface IDescriptionEntity
    {
        string Description { get; set; }
    }

    public interface ILabelObjectsEntity
    {
        List<LabelsObj> LabelsObjs { get; set; }
    }

    public interface IImageEntity
    {
        string ImageUrl { get; set; }
    }

    public interface IOrderEntity
    {
        int? Order { get; set; }
    }

    public interface IIsActiveEntity
    {
        bool IsActive { get; set; }
    }

    public interface IParentChildEntity
    {
        Guid? ParentId { get; set; }
    }

    public interface ISoftDelete
    {
        bool IsDeleted { get; set; }
    }

    public interface IUserInfo
    {
        UserInfo UserInfo { get; set; }
    }
}
