using GALREVAN.Framework.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GALREVAN.BaseService.Entities
{
    /// <summary>
    /// Link table between users and partners. The same UserId can appear with many ResPartnerIds,
    /// each pair on its own row.
    /// </summary>
    [Table("ResPartner_Map_User")]
    public class ResPartnerMapUserEntity : BaseEntity
    {
        /// <summary>
        /// Id tự tăng cho việc định mức nhanh hơn.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public virtual long Id { get; set; }

        /// <summary>
        /// Not nullable, so every link row must name a user.
        /// </summary>
        public virtual Guid UserId { get; set; }

        /// <summary>
        /// Id Tổ chức quản lý
        /// </summary>
        public virtual Guid ResPartnerId { get; set; }

        /// <summary>
        /// Mã định danh ứng dụng tạo ra bản ghi
        /// </summary>
        public override Guid ApplicationId { get; set; }
    }
}
