/*
 * Maps rows of base_Reactions, recording a reaction text and icon against another record,
 * addressed like comments by a Guid and a type string.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using GALREVAN.Framework.DB;

namespace GALREVAN.BaseService.Entities
{
    [Table("base_Reactions")]
    public class Reaction : BaseTable<Reaction>
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public virtual Guid ReactionId { get; set; }
        public Guid ObjectId { get; set; }
        /// <summary>
        /// Capped at 20 characters, the same limit as Comment.ObjectType.
        /// </summary>
        [StringLength(20)]
        public string ObjectType { get; set; }
        public string Ref { get; set; }
        public string TheReaction { get; set; }
        public string Icon { get; set; }
    }
}
