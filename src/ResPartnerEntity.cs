using GALREVAN.Framework.Entities;
using GALREVAN.Framework.Entities.Interfaces;
using GALREVAN.Framework.Entities.Metadata;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace GALREVAN.BaseService.Entities
{
    /// <summary>
    /// Đối tác (công ty, nhà cung cấp, khách hàng ...vv)
    /// </summary>
    [Table("ResPartner")]
    public class ResPartnerEntity : BaseEntity, IApplicationEntity, IImageEntity, IOrderEntity, IIsActiveEntity, ILabelObjectsEntity, IMetadataContent, INameEntity, IParentChildEntity, ISoftDelete, IUserInfo, IIdEntity
    {
        public ResPartnerEntity()
        {
        }

        [Key]
        public Guid Id { get; set; }

        /// <summary>
        /// Mã đối tác
        /// </summary>
        public string? Code { get; set; }

        /// <summary>
        /// Tên đối tác
        /// </summary>
        public string? Name { get; set; }

        public string? Description { get; set; }

        public Guid? CompanyId { get; set; }

        /// <summary>
        /// Ngày tháng năm diễn ra sự kiện
        /// </summary>
        public DateTime? Date { get; set; }

        /// <summary>
        /// Tên hiển thị
        /// </summary>
        public string? DisplayName { get; set; }

        /// <summary>
        /// Danh hiệu giao tiếp
        /// res.partner.title
        /// </summary>
        public string? Title { get; set; }

        /// <summary>
        /// Đối tác cha
        /// </summary>
        public Guid? ParentId { get; set; }

        /// <summary>
        /// Tên đối tác cha
        /// </summary>
        [StringLength(100)]
        public string? ParentName { get; set; }

        /// <summary>
        /// Id hoặc Mã của đối tác trong hệ thống bên ngoài ?
        /// </summary>
        [StringLength(50)]
        public string? Ref { get; set; }


        [StringLength(100)]
        public string? RefName { get; set; }

        public string? Tz { get; set; }

        [StringLength(50)]
        public string? Lang { get; set; }


        [StringLength(50)]
        public string? LanguageName { get; set; }

        public Guid? UserId { get; set; }

        /// <summary>
        /// Not mapped; it is persisted only through UserInfoJson.
        /// </summary>
        [NotMapped]
        public UserInfo? UserInfo { get; set; }

        /// <summary>
        /// UserInfoJson is the stored form of UserInfo, which is not mapped. Reading it serializes
        /// the current object, so changes to UserInfo reach the database only through this
        /// property.
        /// </summary>
        public string? UserInfoJson
        {
            get
            {
                if (UserInfo == null) return null;
                return JsonSerializer.Serialize(UserInfo);
            }
            set
            {
                // Null, empty or whitespace-only text clears UserInfo instead of being parsed.
                if (string.IsNullOrWhiteSpace(value))
                {
                    UserInfo = null;
                }
                else
                {
                    // Text that fails to parse is ignored, so UserInfo keeps whatever value it had
                    // before the assignment instead of being reset.
                    try
                    {
                        UserInfo = JsonSerializer.Deserialize<UserInfo>(value);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Mã số thuế
        /// </summary>
        [StringLength(20)]
        public string? Vat { get; set; }

        /// <summary>
        /// Website công ty
        /// </summary>
        [StringLength(100)]
        public string? Website { get; set; }

        [StringLength(400)]
        public string? Comment { get; set; }

        public float? CreditLimit { get; set; }

        public string? Barcode { get; set; }

        public bool Customer { get; set; }

        public bool Supplier { get; set; }

        public bool Employee { get; set; }

        [StringLength(200)]
        public string? Function { get; set; }

        [StringLength(200)]
        public string? Type { get; set; }

        /// <summary>
        /// Email
        /// </summary>
        [StringLength(100)]
        public string? Email { get; set; }

        /// <summary>
        /// Số điện thanh
        /// </summary>
        [StringLength(50)]
        public string? Mobile { get; set; }

        /// <summary>
        /// Là công ty
        /// </summary>
        public bool IsCompany { get; set; }

        /// <summary>
        /// Trường ngành nghề kinh doanh được thêm vào core res_partner
        /// </summary>
        public Guid? IndustryId { get; set; }

        /// <summary>
        /// Màu hiển thị
        /// </summary>
        public int? Color { get; set; }

        public bool PartnerShare { get; set; }

        public Guid? CommercialPartnerId { get; set; }

        public string? CommercialCompanyName { get; set; }

        /// <summary>
        /// Tên công ty
        /// </summary>
        [StringLength(100)]
        public string? CompanyName { get; set; }

        public Guid? MessageMainAttachmentId { get; set; }

        /// <summary>
        /// Chứa đường dẫn ảnh chính
        /// </summary>
        public string? MessageMainAttachmentPath { get; set; }

        public int? MessageBounce { get; set; }

        public string? SignupToken { get; set; }

        public string? SignupType { get; set; }
        /// <summary>
        /// Expiry time for SignupToken. Nothing in this class compares it with the current time.
        /// </summary>
        public DateTime? SignupExpiration { get; set; }

        public Guid? PartnerGid { get; set; }
        public string? AdditionalInfo { get; set; }

        /// <summary>
        /// Cảnh báo liên quan đến đơn giao hàng
        /// </summary>
        public string? PickingWarn { get; set; }

        /// <summary>
        /// Thông điệp cảnh báo liên quan đến đơn giao hàng
        /// </summary>
        public string? PickingWarnMsg { get; set; }

        /// <summary>
        /// Nhóm kinh doanh
        /// </summary>
        public Guid? TeamId { get; set; }

        /// <summary>
        /// hạn mức nợ
        /// </summary>
        public double? DebitLimit { get; set; }

        /// <summary>
        /// Timesheets and Payroll will look for unchecked work entries before this period.
        /// Work entries being unchecked in period before this period will likely cause issues (eg: limited leaves accruals).
        ////
        /// đươc sử dụng để kiểm tra bảng chấm công và bảng lương.
        /// nếu trước kỳ bảng lương loại này xum phải bảng chấm công không tồn tại sẽ gây lỗi cho giờ nghĩ phép
        /// </summary>
        public DateTime? LastTimeEntriesChecked { get; set; }

        /// <summary>
        /// Invoice
        /// </summary>
        public string? InvoiceWarn { get; set; }

        public string? InvoiceWarnMsg { get; set; }

        /// <summary>
        /// Bán hàng
        /// </summary>
        public string? SaleWarn { get; set; }

        public string? SaleWarnMsg { get; set; }

        /// <summary>
        /// Mua hàng
        /// </summary>
        public string? PurchaseWarn { get; set; }

        public string? PurchaseWarnMsg { get; set; }

        public DateTime? CalendarLastNotifAck { get; set; }

        /// <summary>
        /// Loại đối tượng kế toán
        /// </summary>
        public int? AccountingObjectType { get; set; }

        /// <summary>
        /// Phần mềm, web site liên kết
        /// </summary>
        public Guid? WebsiteId { get; set; }

        /// <summary>
        /// Số điện thoại bàn
        /// </summary>
        [StringLength(50)]
        public string? PhoneNumber { get; set; }

        /// <summary>
        /// Số fax
        /// </summary>
        [StringLength(50)]
        public string? Fax { get; set; }

        /// <summary>
        /// Đánh dấu đồng bộ
        /// </summary>
        public int? IsSynchronized { get; set; }

        /// <summary>
        /// Quốc gia
        /// </summary>
        public Guid? CountryId { get; set; }

        /// <summary>
        /// Mã quốc gia
        /// </summary>
        [StringLength(5)]
        public string? CountryCode { get; set; }

        /// <summary>
        /// Tên quốc gia
        /// </summary>
        [StringLength(100)]
        public string? CountryName { get; set; }

        /// <summary>
        /// Bang / Tỉnh / Thành phố
        /// </summary>
        public Guid? StateId { get; set; }

        /// <summary>
        /// Mã Tỉnh
        /// </summary>
        [StringLength(50)]
        public string? Province { get; set; }

        [StringLength(50)]
        public string? ProvinceName { get; set; }

        /// <summary>
        /// Mã Quận / Huyện
        /// </summary>
        [StringLength(50)]
        public string? District { get; set; }

        [StringLength(100)]
        public string? DistrictName { get; set; }

        /// <summary>
        /// Mã Phường / Xã
        /// </summary>
        [StringLength(50)]
        public string? Ward { get; set; }

        [StringLength(100)]
        public string? WardName { get; set; }

        [Obsolete("Use province instead.")]
        public string? City { get; set; }

        /// <summary>
        /// Số nhà + Số tòa nhà
        /// </summary>
        public string? Street { get; set; }

        /// <summary>
        /// Tự gộp số nhà và số tòa nhà
        /// </summary>
        public string? StreetMerge { get; set; }

        /// <summary>
        /// Tên tòa nhà, Hẻm, Ngõ
        /// </summary>
        public string? Street2 { get; set; }

        /// <summary>
        /// Tên Tòa nhà + Tên hẻm + Tên ngõ
        /// </summary>
        public string? StreetMerge2 { get; set; }

        /// <summary>
        /// Đánh dấu địa chỉ thuộc hẻm cấp 1
        /// </summary>
        public bool IsSmallStreet { get; set; }

        /// <summary>
        /// Mã bưu cục để gửi thư tín, thư bảo đảm, bưu kiện
        /// </summary>
        [StringLength(20)]
        public string? Zip { get; set; }

        /// <summary>
        /// Liên kết ảnh dài diện
        /// </summary>
        [StringLength(500)]
        public string? ImageUrl { get; set; }

        /// <summary>
        /// Vị trí toạ độ 2 điểm trên google map
        /// </summary>
        [StringLength(100)]
        public string? GeoLocation { get; set; }

        /// <summary>
        /// Hình chụp vị trí khi checkin
        /// </summary>
        public string? GeoLocationImage { get; set; }

        public DateTime? CheckinDate { get; set; }
        [StringLength(400)]
        public string? CheckInAddress { get; set; }

        /// <summary>
        /// Unlike the other check-in fields this is not nullable, so a partner that never checked
        /// in has the value 0.
        /// </summary>
        public int CheckInStatus { get; set; }

        [StringLength(50)]
        public string? CheckInUserId { get; set; }

        [StringLength(100)]
        public string? CheckInUsername { get; set; }

        /// <summary>
        /// người xác minh checkin
        /// </summary>
        [StringLength(50)]
        public string? ConfirmUserId { get; set; }
        [StringLength(100)]
        public string? ConfirmUsername { get; set; }

        /// <summary>
        /// Chuỗi máy định nghĩa để hỗ trợ tìm kiếm
        /// </summary>
        public string? Keyword { get; set; }

        /// <summary>
        /// Mã định danh xem như ID cấu trúc cây
        /// </summary>
        public int? c_left { get; set; }

        /// <summary>
        /// Right bound that pairs with c_left for the tree position. Both are nullable, so a
        /// partner that has not been placed in the tree has no bounds.
        /// </summary>
        public int? c_right { get; set; }

        /// <summary>
        /// Cấp vị trí cấu trúc cây
        /// </summary>
        public int? c_level { get; set; }

        /// <summary>
        /// Not mapped; it is persisted only through LabelsJson.
        /// </summary>
        [NotMapped]
        public List<LabelsObj>? LabelsObjs { get; set; }

        /// <summary>
        /// LabelsJson is the stored form of LabelsObjs. Null entries are dropped when writing, so a
        /// list like [a, null, b] is saved as two labels.
        /// </summary>
        public string? LabelsJson
        {
            get
            {
                if (LabelsObjs == null) return null;
                return JsonSerializer.Serialize(LabelsObjs.Where(x => x != null).ToList());
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    LabelsObjs = null;
                }
                else
                {
                    // The stored text may hold label objects or plain strings, and both shapes are
                    // accepted.
                    try
                    {
                        LabelsObjs = JsonSerializer.Deserialize<List<LabelsObj>>(value);
                    }
                    catch (Exception)
                    {
                        // Fallback for a plain string array: each string becomes the id, name and
                        // value of one label, so ["vip"] gives LabelsObj("vip", "vip", "vip").
                        try
                        {
                            // try deserialize string
                            var labels = JsonSerializer.Deserialize<List<string>>(value);
                            LabelsObjs = labels.Select(x => new LabelsObj(x, x, x)).ToList();
                        }
                        catch (Exception)
                        {
                            // If neither shape parses, the labels are cleared rather than the
                            // error being thrown.
                            LabelsObjs = null;
                        }
                    }
                }
            }
        }

        [NotMapped]
        public List<MetaField>? MetadataContentObjs { get; set; }
        /// <summary>
        /// MetadataContent is the stored form of MetadataContentObjs. Errors are swallowed in both
        /// directions: a failed write yields null, and a failed read leaves the previous list in
        /// place.
        /// </summary>
        public string? MetadataContent
        {
            get
            {
                try
                {
                    if (MetadataContentObjs == null)
                        return null;
                    return JsonSerializer.Serialize(MetadataContentObjs);
                }
                catch (Exception) { }
                return null;
            }
            set
            {
                try
                {
                    if (string.IsNullOrWhiteSpace(value))
                        MetadataContentObjs = null;
                    else
                    {
                        MetadataContentObjs = JsonSerializer.Deserialize<List<MetaField>>(value);
                    }
                }
                catch (Exception) { }
            }
        }

        [NotMapped]
        public virtual List<MetaField>? MetadataObj { get; set; }

        /// <summary>
        /// This uses its own serializer options. Relaxed escaping keeps non-ASCII text such as
        /// Vietnamese readable in the stored JSON, and null fields are left out.
        /// </summary>
        public virtual string? MetadataJson
        {
            get
            {
                if (MetadataObj != null)
                    return JsonSerializer.Serialize(MetadataObj, new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = true,
                        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
                        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
                    });
                return null;
            }
            set
            {
                // Blank input clears the list and returns early, so no parse is attempted.
                if (string.IsNullOrWhiteSpace(value))
                {
                    MetadataObj = null;
                    return;
                }
                try
                {
                    // Matching is case-insensitive, so property names stored in any casing load.
                    // The ignore condition only affects writing and has no effect here.
                    MetadataObj = JsonSerializer.Deserialize<List<MetaField>>(value, new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = true,
                        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
                    });
                }
                catch (Exception e)
                {
                    // On a parse failure the error is only written to the console, and MetadataObj
                    // keeps its earlier value.
                    Console.WriteLine(e);
                }
            }
        }

        /// <summary>
        /// Describes the content held in MetadataContent. No code in this class reads or checks it.
        /// </summary>
        public string? MetaContentType { get; set; }

        /// <summary>
        /// Thứ tự phân loại
        /// Mỗi clone phải có phần tử có order bắt đầu từ zero.
        /// order == -1 là chưa khởi tạo, không được sử dụng.
        /// </summary>
        public int? Order { get; set; }


        /// <summary>
        /// Đánh dấu kích hoạt
        /// </summary>
        [Column("Active")]
        public bool IsActive { get; set; }

        /// <summary>
        /// Đánh dâu xoá
        /// </summary>
        public virtual bool IsDeleted { get; set; }
    }
}
