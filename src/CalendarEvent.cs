/*
 * A calendar event entity that keeps several structured members as JSON text in string columns.
 * Each string property (EventHistories, EventDetail, Attendees, AttendeesInfo, MetadataContent) is
 * paired with a [NotMapped] object property and holds no value of its own. Its getter serializes
 * the object on every read, and its setter deserializes incoming text back into that object. The
 * object and the string therefore always reflect one shared state. The three small classes at the
 * end give the shapes of the JSON payloads.
 */
using GALREVAN.Framework.Entities;
using GALREVAN.Framework.Entities.Metadata;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Text.Json;

namespace GALREVAN.BaseService.Entities
{
    public class CalendarEvent : BaseMetaContentEntity
    {
        #region basic properties
        /// <summary>
        /// Identity generation means the database assigns the key on insert rather than the caller.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public Guid Id { get; set; }
        public Guid ObjectId { get; set; }

        [MaxLength(400)]
        public string ObjectName { get; set; }
        public string ObjectInfo { get; set; }

        [MaxLength(20)]
        public string Language { get; set; }

        [MaxLength(50)]
        public string LanguageName { get; set; }

        [MaxLength(400)]
        [Required]
        public string Title { get; set; }

        [MaxLength(400)]
        public string Description { get; set; }
        public string Location { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        /// <summary>
        /// Duration is stored on its own; nothing in this class derives it from StartTime and
        /// EndTime.
        /// </summary>
        public float? Duration { get; set; }

        [NotMapped]
        public List<EventHistory> EventHistoriesObject { get; set; }
        /// <summary>
        /// A null EventHistoriesObject reads back as null, but an empty list reads as "[]". A blank
        /// or whitespace value resets the object to null, and malformed JSON throws a JsonException
        /// from the deserializer.
        /// </summary>
        public string EventHistories
        {
            get
            {
                if (EventHistoriesObject != null)
                    return JsonSerializer.Serialize(EventHistoriesObject);
                return null;
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    EventHistoriesObject = null;
                    return;
                }

                EventHistoriesObject = JsonSerializer.Deserialize<List<EventHistory>>(value);
            }
        }

        //Ex: -> Event repeats Monday, Wednesday, and Friday: FREQ=WEEKLY;BYDAY=MO,WE,FR
        public string RRULE { get; set; } //Recurrence rule

        public DateTime? StartRecurrence { get; set; }
        public DateTime? EndRecurrence { get; set; }

        public string ICalString { get; set; }

        [NotMapped]
        public EventDetails EventDetailObject { get; set; }
        /// <summary>
        /// Serialization uses default options, so keys match the C# property names exactly, as in
        /// {"EventType":...,"Icon":...,"Color":...}, and they are matched case-sensitively when
        /// read back.
        /// </summary>
        public string EventDetail
        {
            get
            {
                if (EventDetailObject != null)
                    return JsonSerializer.Serialize(EventDetailObject);
                return null;
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    EventDetailObject = null;
                    return;
                }

                EventDetailObject = JsonSerializer.Deserialize<EventDetails>(value);
            }
        }

        /// <summary>
        /// The list starts out empty, so a new instance reads Attendees as null and a blank write
        /// has a list to clear.
        /// </summary>
        [NotMapped]
        public List<string> AttendeesList { get; set; } = new List<string>();
        /// <summary>
        /// Unlike EventHistories, an empty list also reads as null, so zero attendees are stored as
        /// null rather than "[]". A blank write clears the current list in place instead of
        /// replacing it with null.
        /// </summary>
        public string Attendees
        {
            get
            {
                if (AttendeesList != null && AttendeesList.Any())
                    return JsonSerializer.Serialize(AttendeesList);
                return null;
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    AttendeesList.Clear();
                    return;
                }

                AttendeesList = JsonSerializer.Deserialize<List<string>>(value);
            }
        }

        [NotMapped]
        public List<EventAttendee> AttendeesInfoObj { get; set; } = new List<EventAttendee>();
        /// <summary>
        /// This follows the same rules as Attendees: an empty or null list yields the string
        /// default, which is null, and blank input clears the existing list.
        /// </summary>
        public string AttendeesInfo
        {
            get
            {
                if (AttendeesInfoObj != null && AttendeesInfoObj.Any())
                    return JsonSerializer.Serialize(AttendeesInfoObj);
                return default;
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    AttendeesInfoObj.Clear();
                    return;
                }

                AttendeesInfoObj = JsonSerializer.Deserialize<List<EventAttendee>>(value);
            }
        }

        public string Guest { get; set; }


        #endregion

        #region system properties
        public Guid? OwnerId { get; set; }
        public bool? IsActive { get; set; }
        public bool IsDeleted { get; set; }
        public string DeletedReason { get; set; }

        [StringLength(500)]
        public virtual string ImageUrl { get; set; } // Hinh anh cua doi tuong (dai dien)

        [NotMapped]
        public List<MetadataValue> MetadataContentObjs { get; set; }
        /// <summary>
        /// Because this overrides the base member, every read or write of MetadataContent goes
        /// through MetadataContentObjs. A null list reads as null, while an empty list reads as
        /// "[]".
        /// </summary>
        public override string MetadataContent
        {
            get
            {
                if (MetadataContentObjs != null)
                    return System.Text.Json.JsonSerializer.Serialize(MetadataContentObjs);
                return null;
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    MetadataContentObjs = null;
                    return;
                }

                MetadataContentObjs = System.Text.Json.JsonSerializer.Deserialize<List<MetadataValue>>(value);
            }
        }
        #endregion
    }

    /// <summary>
    /// Each element of the AttendeesInfo JSON array has this shape.
    /// </summary>
    public class EventAttendee
    {
        public Guid UserId { get; set; }
        public string Username { get; set; }
        public string UserFullname { get; set; }
        public string UserOtherInfo { get; set; }
    }

    /// <summary>
    /// Each element of the EventHistories JSON array has this shape.
    /// </summary>
    public class EventHistory
    {
        public DateTime ModifiedDate { get; set; }
        public string ModifiedUser { get; set; }
        public string Actions { get; set; }
    }

    /// <summary>
    /// The single JSON object stored in EventDetail has this shape.
    /// </summary>
    public class EventDetails
    {
        public string EventType { get; set; }
        public string Icon { get; set; }
        public string Color { get; set; }
    }
}
