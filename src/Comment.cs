/*
 * Maps rows of base_Comments, each tying a message, an optional status and an attachment string to
 * another record by a Guid and a short type string.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using GALREVAN.Framework.DB;

namespace GALREVAN.BaseService.Entities
{
    [Table("base_Comments")]
    public class Comment : BaseTable<Comment>
    {
        /// <summary>
        /// The database generates this key on insert, so callers need not set it.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public virtual Guid CommentId { get; set; }
        public Guid ObjectId { get; set; }
        [StringLength(20)]
        public string ObjectType { get; set; }
        public string Ref { get; set; }
        public string Message { get; set; }
        public int? Status { get; set; }
        public string Attachment { get; set; }
    }
}
