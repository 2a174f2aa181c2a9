using Newtonsoft.Json;
using GALREVAN.Framework.Entities;
using GALREVAN.Framework.Entities.Interfaces;
using GALREVAN.Framework.Entities.Metadata;
using GALREVAN.BaseService.Entities.Enums;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GALREVAN.BaseService.Entities
{
    /// <summary>
    /// Base order record. Status is stored as an int, and labels and metadata are stored as JSON
    /// text with Newtonsoft.Json.
    /// </summary>
    public class BaseOrderEntity : BaseEntity, IIdEntity, INameEntity, IDescriptionEntity, ILabelObjectsEntity, IStatusEntity, IMetadataContent, IMetadataContentObjs
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public virtual Guid Id { get; set; }

        [Required]
        [StringLength(255)]
        public virtual string Name { get; set; }

        /// <summary>
        /// Loại đơn hàng
        /// </summary>
        [Required]
        [StringLength(30)]
        public virtual string Type { get; set; }

        /// <summary>
        /// Số nhận biết khác để liên kết với đơn hàng trên đối tác ?
        /// Xem như mã Order trên đối tác  
        /// </summary>
        /// <remarks>
        /// This forces uniqueness on the custom order number X that some retailers give their
        /// orders.
        /// This typically exists in Purchase order implementation.
        /// </remarks>
        [Required]
        [StringLength(64)]
        public virtual string OrderNumber { get; set; }

        /// <summary>
        /// The user readable order number
        /// </summary>
        /// <remarks>
        /// An numeric or alphanumeric string that will represent the order in the UI at the sellers site.
        /// The reason for this attribute is because it is user readable whereas Id (key) is normally a guid or
        /// some other obfuscated string identifier.
        /// Is unique across all orders, but is not the primary key.
        /// </remarks>
        [StringLength(100)]
        public virtual string DisplayName { get; set; }

        /// <summary>
        /// The notes about this order.
        /// </summary>
        public virtual string Description { get; set; }

        /// <summary>
        ///  Id  khách hàng/ đối tác 
        /// </summary>
        [StringLength(100)]
        public virtual string CustomerId { get; set; }

        /// <summary>
        ///  Tên k khách hàng/ đối tác
        /// </summary>
        [StringLength(200)]
        public virtual string CustomerName { get; set; }
        
        /// <summary>
        /// Id địa chỉ đầu vào
        /// </summary>
        [StringLength(64)]
        public virtual string AddressId { get; set; }

        /// <summary>
        /// Id địa chỉ của nhà cung cấp
        /// </summary>
        [StringLength(64)]
        public virtual string SupplierAddressId { get; set; }


        /// <summary>
        /// Id địa chỉ của khách hàng
        /// </summary>
        /// <remarks>
        /// Internal id relating to the address object to validate the GUID type
        /// when loading the record and ensure the address exists.
        /// So that user has to select a valid address option.
        /// </remarks>
        [StringLength(64)]
        public virtual string CustomerAddressId { get; set; }

        /// <summary>
        /// Typed view of Status. The cast to the enum never throws for an out-of-range int, so an
        /// unknown number is returned as an unnamed enum value rather than Undefined.
        /// </summary>
        [NotMapped]
        public virtual OrderStatusEnum StatusEnumObj
        {
            get
            {
                try
                {
                    return (OrderStatusEnum)Status;
                }
                catch
                {
                    return OrderStatusEnum.Undefined;
                }
            }
            set
            {
                // Writing the enum changes the stored Status directly.
                Status = (int)value;
            }
        }

        /// <summary>
        /// The status of the order
        /// </summary>
        public virtual int Status { get; set; }

        [NotMapped]
        public List<MetadataValue> MetadataObjs { get; set; }

        /// <summary>
        /// Metadata is the stored form of MetadataObjs. Blank text clears the list, and malformed
        /// JSON throws out of the setter.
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
        /// Same pattern as Metadata but for a separate list. The two are stored independently.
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

        [StringLength(50)]
        public string MetaContentType { get; set; }


        [NotMapped]
        public List<LabelsObj>? LabelsObjs { get; set; }

        /// <summary>
        /// Works like the ResPartnerEntity labels but uses Newtonsoft.Json. Null entries are
        /// dropped when writing.
        /// </summary>
        public string? LabelsJson
        {
            get
            {
                if (LabelsObjs == null) return null;

                return JsonConvert.SerializeObject(LabelsObjs.Where(x => x != null).ToList());
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    LabelsObjs = null;
                }
                else
                {
                    try
                    {
                        LabelsObjs = JsonConvert.DeserializeObject<List<LabelsObj>>(value);
                    }
                    catch (Exception)
                    {
                        // Fallback for a plain string array: each string becomes the id, name and
                        // value of one label. If neither shape parses, the labels are cleared.
                        try
                        {
                            // try deserialize string
                            var labels = JsonConvert.DeserializeObject<List<string>>(value);
                            LabelsObjs = labels.Select(x => new LabelsObj(x, x, x)).ToList();
                        }
                        catch (Exception)
                        {
                            LabelsObjs = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// arbitrary status to control workflow in app. Can be different from status in cms to control UI display purpose
        /// </summary>
        [StringLength(30)]
        public virtual string WorkflowState { get; set; }

        /// <summary>
        /// currency using to billing Customer
        /// </summary>
        [StringLength(10)]
        public virtual string BillingCurrency { get; set; } = "VND";
    }
}
