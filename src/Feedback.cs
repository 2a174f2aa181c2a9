using Newtonsoft.Json;
using GALREVAN.Framework.Entities;
using GALREVAN.Framework.Entities.Enums;
using GALREVAN.Framework.Entities.Metadata;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace GALREVAN.BaseService.Entities
{
    /// <summary>
    /// Stores the requester, related object and status as columns, and keeps metadata values and
    /// processing steps as JSON text behind unmapped list properties.
    /// </summary>
    [Table("base_Feedback")]
    public class Feedback : BaseEntity, IBaseEntity, IApplicationEntity, IMetadataContent, IIdEntity, IStatusEntity, IMetadataContentObjs
    {
        /// <summary>
        /// Khóa chính
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public virtual Guid Id { get; set; }

        /// <summary>
        /// Tên yêu cầu
        /// </summary>
        [StringLength(50)]
        public virtual string FeedbackName { get; set; }

        /// <summary>
        /// Loại feedback
        /// </summary>
        [MaxLength(10)]
        public virtual string FeedbackType { get; set; }

        /// <summary>
        /// Object Id
        /// </summary>
        [StringLength(50)]
        public virtual string ObjectId { get; set; }

        /// <summary>
        /// Object Code
        /// </summary>
        [StringLength(100)]
        public virtual string ObjectCode { get; set; }
        
        /// <summary>
        /// ObjectIds
        /// </summary>
        public virtual string ObjectIds { get; set; }

        /// <summary>
        /// Category
        /// </summary>
        [StringLength(50)]
        public virtual string Category { get; set; }

        /// <summary>
        /// Tiêu đề
        /// </summary>
        [StringLength(400)]
        public virtual string Subject { get; set; }

        /// <summary>
        /// Nội dung
        /// </summary>
        public virtual string Content { get; set; }

        /// <summary>
        /// StatusEnum
        /// </summary>
        [NotMapped]
        public virtual StatusEnum StatusObj
        {
            get
            {
                try
                {
                    // Any stored integer is converted to the enum type, including values that
                    // match no named member.
                    return (StatusEnum)Status;
                }
                catch (Exception)
                {
                    return StatusEnum.Initialized;
                }
            }
            set
            {
                // Only Status is stored; StatusObj is a typed view over it and writes through to
                // it.
                this.Status = (int)value;
            }
        }

        /// <summary>
        /// Trạng thái
        /// </summary>
        public virtual int Status { get; set; }

        /// <summary>
        /// Tên nhân viên
        /// </summary>
        [StringLength(20)]
        public virtual string UserFullname { get; set; }

        /// <summary>
        /// Tên người dùng
        /// </summary>
        [StringLength(50)]
        public virtual string Username { get; set; }

        /// <summary>
        /// Noi dung Metadata 
        /// </summary>
        [NotMapped]
        public List<MetadataValue> MetadataContentObjs
        {
            get
            {
                // Null or whitespace content yields null, not an empty list.
                if (!string.IsNullOrWhiteSpace(MetadataContent))
                {
                    // Each read parses MetadataContent into a new list; edits to it persist only
                    // when the list is assigned back.
                    return JsonConvert.DeserializeObject<List<MetadataValue>>(this.MetadataContent);
                }
                return null;
            }
            set
            {
                // A null value is stored as the text "null", which reads back as null.
                this.MetadataContent = JsonConvert.SerializeObject(value);
            }
        }

        /// <summary>
        /// Noi dung Metadata 
        /// </summary>
        public virtual string MetadataContent { get; set; }

        /// <summary>
        /// Kiểu nội dung
        /// </summary>
        public string MetaContentType { get; set; }

        #region Feedback Process

        /// <summary>
        /// Nội dung quy trình
        /// </summary>
        [NotMapped]
        public List<FeedbackProcess> FeedbackProcesses
        {
            get
            {
                // Null, empty or whitespace-only JSON gives null rather than an empty list, so
                // callers must check for null.
                if (!string.IsNullOrWhiteSpace(FeedbackProcessesJson))
                {
                    // Each read parses the stored JSON into a new list, so changes to that list's
                    // items are lost unless the list is assigned back through the setter.
                    return JsonConvert.DeserializeObject<List<FeedbackProcess>>(this.FeedbackProcessesJson);
                }
                return null;
            }
            set
            {
                // Assigning null stores the text "null", which the getter then parses back to
                // null.
                this.FeedbackProcessesJson = JsonConvert.SerializeObject(value);
            }
        }

        /// <summary>
        /// Nội dung quy trình JSON
        /// </summary>
        public virtual string FeedbackProcessesJson { get; set; }

        #endregion
    }
}
