using Newtonsoft.Json;
using GALREVAN.Framework.Entities;
using GALREVAN.Framework.Entities.Enums;
using GALREVAN.Framework.Entities.Metadata;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GALREVAN.BaseService.Entities
{
    /// <summary>
    /// Convenient to get name and description of order quickly
    /// </summary>
    public class BaseOrderFormEntity : BaseEntity
    {
        /// <summary>
        /// Points to the order this form summarises. No foreign key is declared in this class.
        /// </summary>
        public virtual Guid OrderId { get; set; }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public virtual Guid OrderFormId { get; set; }
        /// <summary>
        /// Loại đơn hàng
        /// </summary>
        [Required]
        [StringLength(30)]
        public virtual string Type { get; set; }

        /// <summary>
        /// Số nhận biết xẽ tự động khởi tạo khi tạo một đơn hàng theo định dạng YYYYMMDD
        /// </summary>
        /// <remarks>
        /// This forces uniqueness on the custom order number X that some retailers give their
        /// orders.
        /// This typically exists in Purchase order implementation.
        /// </remarks>
        [StringLength(64)]
        public virtual string OrderNumber { get; set; }

        /// <summary>
        /// displayName, ví dụ: Default
        /// </summary>
        [Required]
        [StringLength(64)]
        public virtual string Name { get; set; } = "Default";


        /// <summary>
        /// Địa chỉ id của thanh toán
        /// chỉ cần linh động không bắt buộc phải có đủ
        /// </summary>
        /// <remarks>comment-date 11-09-2019
        /// This relates to the line 1 - n attributes
        /// of the BillingAddressTypeEntity which must be
        /// unique for the currently selected BillingAddressTypeEntity's ID forw which
        /// the OrderForm is applied.
        /// </remarks>
        [StringLength(64)]
        public virtual string BillingAddressId { get; set; }

        /// <summary>
        /// tổng số tiền chiết khấu trên giỏ hàng, có thể là theo %
        /// </summary>
        public virtual decimal DiscountAmount { set; get; }

        /// <summary>
        /// thành tiền
        /// </summary>
        public virtual decimal SubTotal { set; get; }


        /// <summary>
        /// vận chuyển
        /// </summary>
        public virtual decimal ShippingTotal { set; get; }


        /// <summary>
        /// phụ lưu (bảo vệ, đóng gói)
        /// </summary>
        public virtual decimal HandlingTotal { get; set; }


        /// <summary>
        /// thuế
        /// </summary>
        public virtual decimal TaxTotal { get; set; }


        /// <summary>
        /// tổng tiền
        /// </summary>
        public virtual decimal Total { get; set; }

        /// <summary>
        /// authorized amount of payments
        /// </summary>
        public virtual decimal AuthorizedPaymentTotal { get; set; }

        /// <summary>
        /// actual amount of payments taken
        /// </summary>
        public virtual decimal CapturedPaymentTotal { get; set; }

        /// <summary>
        /// Typed view of Status. The catch is not reached for out-of-range numbers, because an enum
        /// cast does not throw for them.
        /// </summary>
        [NotMapped]
        public virtual StatusEnum StatusObj
        {
            get
            {
                try
                {
                    return (StatusEnum)Status;
                }
                catch
                {
                    return StatusEnum.Inactive;
                }
            }
            set
            {
                Status = (int)value;
            }
        }

        /// <summary>
        /// Trạng thái của đơn hàng
        /// Mặc định: Inactive là 0
        /// </summary>
        public virtual int Status { get; set; }

        [NotMapped]
        public List<MetadataValue> MetadataObjs { get; set; }

        /// <summary>
        /// Metadata is the stored form of MetadataObjs. Blank text gives null, and invalid JSON
        /// throws from the setter.
        /// </summary>
        public string Metadata
        {
            get
            {
                if (MetadataObjs != null)
                    return JsonConvert.SerializeObject(MetadataObjs);
                return null;
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    MetadataObjs = null;
                }
                else
                {
                    MetadataObjs = JsonConvert.DeserializeObject<List<MetadataValue>>(value);
                }
            }
        }


        [NotMapped]
        public List<MetadataValue> MetadataContentObjs { get; set; }

        /// <summary>
        /// Kept separately from Metadata, with the same null and blank handling.
        /// </summary>
        public string MetadataContent
        {
            get
            {
                if (MetadataContentObjs != null)
                    return JsonConvert.SerializeObject(MetadataContentObjs);
                return null;
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    MetadataContentObjs = null;
                }
                else
                {
                    MetadataContentObjs = JsonConvert.DeserializeObject<List<MetadataValue>>(value);
                }
            }
        }

        /// <summary>
        /// Unlike the same field on BaseOrderEntity, this one has no length limit.
        /// </summary>
        public string MetaContentType { get; set; }

    }
}
