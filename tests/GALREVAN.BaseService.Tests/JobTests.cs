/*
 * Most tests here set an entity through its object properties, copy only its text or int columns
 * into a new instance, and check that the objects come back from that text alone. One test checks
 * the length rule through data annotation validation. The two database tests use Open, which
 * creates the schema on an in-memory SQLite connection. Open also returns that connection, and it
 * must stay open for as long as any context built from the options is in use. A second context
 * then reads each record back from the database.
 */
using System.ComponentModel.DataAnnotations;
using GALREVAN.BaseService.Entities;
using GALREVAN.BaseService.Entities.Enums;
using GALREVAN.BaseService.Examples;
using GALREVAN.Framework.Entities;
using GALREVAN.Framework.Entities.Enums;
using GALREVAN.Framework.Entities.Metadata;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;

namespace GALREVAN.BaseService.Tests
{
    /// <summary>One short test for each job of JOBS.md, in its order.</summary>
    public class JobTests
    {
        /// <summary>
        /// The Value marks which column the list went through, so "a" against "b" tells Metadata
        /// apart from MetadataContent after the copy.
        /// </summary>
        static List<MetadataValue> Values(string value) => new() { new MetadataValue { Key = "k", Value = value } };

        [Fact]
        public void Order_keeps_lists_as_json_text_and_status_as_typed_view()
        {
            // (OrderStatusEnum)3 has no named member, since only Undefined = 0 is declared, so
            // this checks that an unnamed value still passes through the int Status unchanged.
            var order = new BaseOrderEntity
            {
                MetadataObjs = Values("a"), MetadataContentObjs = Values("b"),
                LabelsObjs = new() { new LabelsObj("1", "vip", "v") }, StatusEnumObj = (OrderStatusEnum)3,
            };
            // The copy gets only the text and int properties, so each assertion below can pass
            // only if the object views are rebuilt from them.
            var copy = new BaseOrderEntity { Metadata = order.Metadata, MetadataContent = order.MetadataContent, LabelsJson = order.LabelsJson, Status = order.Status };

            Assert.Equal("a", copy.MetadataObjs.Single().Value);
            Assert.Equal("b", copy.MetadataContentObjs.Single().Value);
            Assert.Equal("vip", copy.LabelsObjs.Single().Name);
            Assert.Equal(3, copy.Status);
            Assert.Equal((OrderStatusEnum)3, copy.StatusEnumObj);
            // BillingCurrency is set on neither instance; the assertion checks its default.
            Assert.Equal("VND", copy.BillingCurrency);
        }

        [Fact]
        public void Order_form_keeps_metadata_as_json_text_and_status_as_typed_view()
        {
            // (StatusEnum)300 matches neither Inactive (0) nor Initialized (1), yet Status still
            // holds 300.
            var form = new BaseOrderFormEntity { MetadataObjs = Values("a"), MetadataContentObjs = Values("b"), StatusObj = (StatusEnum)300 };
            // Status is set as an int here, so StatusObj reading Initialized checks the conversion
            // in the other direction.
            var copy = new BaseOrderFormEntity { Metadata = form.Metadata, MetadataContent = form.MetadataContent, Status = 1 };

            Assert.Equal(300, form.Status);
            Assert.Equal(StatusEnum.Initialized, copy.StatusObj);
            Assert.Equal("a", copy.MetadataObjs.Single().Value);
            Assert.Equal("b", copy.MetadataContentObjs.Single().Value);
            // Name is never set, so this checks the default the class gives it.
            Assert.Equal("Default", copy.Name);
        }

        [Fact]
        public void Order_address_keeps_metadata_as_json_text()
        {
            var address = new BaseOrderAddressEntity { MetadataContentObjs = Values("a") };

            var copy = new BaseOrderAddressEntity { MetadataContent = address.MetadataContent };

            Assert.Equal("a", copy.MetadataContentObjs.Single().Value);
        }

        [Fact]
        public void Calendar_event_keeps_its_objects_as_json_text()
        {
            var calendarEvent = new CalendarEvent
            {
                EventHistoriesObject = new() { new EventHistory { ModifiedUser = "an", Actions = "created" } },
                EventDetailObject = new EventDetails { EventType = "meeting" },
                AttendeesList = new() { "an", "binh" },
                AttendeesInfoObj = new() { new EventAttendee { Username = "an" } },
                MetadataContentObjs = Values("a"),
            };
            // Reading MetadataContent through the base type checks that CalendarEvent's own
            // property answers and not the base auto-property.
            BaseMetaContentEntity asBase = calendarEvent;

            var copy = new CalendarEvent
            {
                EventHistories = calendarEvent.EventHistories, EventDetail = calendarEvent.EventDetail, Attendees = calendarEvent.Attendees,
                AttendeesInfo = calendarEvent.AttendeesInfo, MetadataContent = asBase.MetadataContent,
            };

            Assert.Equal("created", copy.EventHistoriesObject.Single().Actions);
            Assert.Equal("meeting", copy.EventDetailObject.EventType);
            Assert.Equal(new[] { "an", "binh" }, copy.AttendeesList);
            Assert.Equal("an", copy.AttendeesInfoObj.Single().Username);
            Assert.Equal("a", copy.MetadataContentObjs.Single().Value);
        }

        [Fact]
        public void Comment_and_reaction_reject_an_object_type_over_20_characters()
        {
            // A null results collection is allowed because only the bool is used;
            // validateAllProperties makes the length rule on ObjectType count, not only
            // required-field checks.
            static bool Valid(object entity) => Validator.TryValidateObject(entity, new ValidationContext(entity), null, validateAllProperties: true);

            // 21 characters fails and 20 passes, so the limit is exactly 20.
            Assert.False(Valid(new Comment { ObjectType = new string('x', 21) }));
            Assert.False(Valid(new Reaction { ObjectType = new string('x', 21) }));
            Assert.True(Valid(new Comment { ObjectType = new string('x', 20) }));
            Assert.True(Valid(new Reaction { ObjectType = new string('x', 20) }));
        }

        [Fact]
        public void Feedback_reads_and_writes_its_lists_through_the_json_text_on_every_access()
        {
            var feedback = new Feedback { MetadataContentObjs = Values("a"), FeedbackProcesses = new() { new FeedbackProcess { Content = "called" } }, StatusObj = StatusEnum.Initialized };

            // The list is changed in place, yet the read on the next assertion still gives
            // "called", so each get builds a fresh list from the stored JSON.
            feedback.FeedbackProcesses.Single().Content = "changed";
            // Editing the JSON text itself changes what MetadataContentObjs returns afterwards;
            // the quoted "a" is the value that Values put in.
            feedback.MetadataContent = feedback.MetadataContent.Replace("\"a\"", "\"b\"");

            Assert.Equal("called", feedback.FeedbackProcesses.Single().Content);
            Assert.Equal("b", feedback.MetadataContentObjs.Single().Value);
            // Setting StatusObj stores the enum's number in Status, here 1.
            Assert.Equal((int)StatusEnum.Initialized, feedback.Status);
        }

        [Fact]
        public void Partner_keeps_its_objects_as_json_text()
        {
            var partner = new ResPartnerEntity
            {
                UserInfo = new UserInfo { Username = "an" },
                LabelsObjs = new() { new LabelsObj("1", "vip", "v") },
                MetadataContentObjs = new() { new MetaField { Name = "tier" } },
                MetadataObj = new() { new MetaField { Name = "ghi chú" } },
            };

            // Only the text properties are copied; the same metadata class is used for both
            // MetadataContent and MetadataJson.
            var copy = new ResPartnerEntity { UserInfoJson = partner.UserInfoJson, LabelsJson = partner.LabelsJson, MetadataContent = partner.MetadataContent, MetadataJson = partner.MetadataJson };

            Assert.Equal("an", copy.UserInfo.Username);
            Assert.Equal("vip", copy.LabelsObjs.Single().Name);
            Assert.Equal("tier", copy.MetadataContentObjs.Single().Name);
            Assert.Equal("ghi chú", copy.MetadataObj.Single().Name);
        }

        [Fact]
        public void Partner_user_link_gets_a_database_generated_id_and_keeps_its_own_application_id()
        {
            // The connection is held by using var for the whole test, because closing it would
            // drop the in-memory database.
            using var connection = Open(out var options);
            var applicationId = Guid.NewGuid();
            using (var db = new BaseServiceDbContext(options))
            {
                // The second link leaves ApplicationId at Guid.Empty.
                db.AddRange(new ResPartnerMapUserEntity { ApplicationId = applicationId }, new ResPartnerMapUserEntity());
                db.SaveChanges();
            }

            // A fresh context has nothing tracked, so the query below reads rows from the
            // database.
            using var fresh = new BaseServiceDbContext(options);
            var links = fresh.PartnerUsers.OrderBy(x => x.Id).ToList();
            // Ids 1 and 2, in insertion order, show that the database assigns the long key on
            // insert.
            Assert.Equal(new long[] { 1, 2 }, links.Select(x => x.Id));
            // The given ApplicationId is kept as it was set and is not replaced.
            Assert.Equal(applicationId, links[0].ApplicationId);
        }

        [Fact]
        public void Every_entity_is_saved_and_read_back_whole_under_its_table_and_column_names()
        {
            using var connection = Open(out var options);
            // One record of each entity the context maps.
            object[] saved =
            {
                new BaseOrderEntity { Name = "n", Type = "t", OrderNumber = "1", MetadataObjs = Values("a"), LabelsObjs = new() { new LabelsObj("1", "vip", "v") } },
                new BaseOrderFormEntity { Type = "t", MetadataContentObjs = Values("a"), StatusObj = StatusEnum.Initialized },
                new BaseOrderAddressEntity { MetadataContentObjs = Values("a") },
                new CalendarEvent { Title = "t", EventHistoriesObject = new() { new EventHistory { Actions = "created" } }, EventDetailObject = new EventDetails { Color = "red" },
                    AttendeesList = new() { "an" }, AttendeesInfoObj = new() { new EventAttendee { Username = "an" } }, MetadataContentObjs = Values("a") },
                new Comment { ObjectType = "order", Message = "m" },
                new Reaction { ObjectType = "order", TheReaction = "like" },
                new Feedback { MetadataContentObjs = Values("a"), FeedbackProcesses = new() { new FeedbackProcess { Content = "c" } } },
                new ResPartnerEntity { IsActive = true, UserInfo = new UserInfo { Username = "an" }, LabelsJson = "[\"vip\"]",
                    MetadataContentObjs = new() { new MetaField { Name = "tier" } }, MetadataObj = new() { new MetaField { Name = "ghi chú" } } },
                new ResPartnerMapUserEntity { ApplicationId = Guid.NewGuid() },
            };
            // This context stays open after SaveChanges so that its entries give the key values
            // that were generated on insert.
            using var db = new BaseServiceDbContext(options);
            db.AddRange(saved);
            db.SaveChanges();

            using var fresh = new BaseServiceDbContext(options);
            foreach (var entity in saved)
            {
                var entry = db.Entry(entity);
                // Key values are read from the tracked entry in the key's property order, which is
                // the order Find expects.
                var key = entry.Metadata.FindPrimaryKey().Properties.Select(p => entry.Property(p.Name).CurrentValue).ToArray();
                // Activator.CreateInstance of a value type gives its default (0 for long,
                // Guid.Empty for Guid), so this fails if a key was never filled in.
                Assert.NotEqual(Activator.CreateInstance(key[0].GetType()), key[0]);
                // Json.NET serializes every public property, both the text and the object views,
                // so one comparison covers the whole record; a record Find doesn't locate
                // serializes as "null" and fails.
                Assert.Equal(JsonConvert.SerializeObject(entity), JsonConvert.SerializeObject(fresh.Find(entity.GetType(), key)));
            }
            var tables = fresh.Database.SqlQuery<string>($"SELECT name AS Value FROM sqlite_master WHERE type = {"table"}").ToList();
            // Each listed name must be among the tables; these names differ from the DbSet names,
            // so they come from each class's own table mapping.
            Assert.Superset(new HashSet<string> { "base_Comments", "base_Reactions", "base_Feedback", "ResPartner", "ResPartner_Map_User" }, tables.ToHashSet());
            // The partner's IsActive is stored in a column named Active.
            Assert.Contains("Active", fresh.Database.SqlQuery<string>($"SELECT name AS Value FROM pragma_table_info({"ResPartner"})").ToList());
        }

        /// <summary>
        /// The context that runs EnsureCreated is disposed here; because the connection was opened
        /// outside EF Core, that context leaves it open, so the database survives for the caller.
        /// </summary>
        static SqliteConnection Open(out DbContextOptions<BaseServiceDbContext> options)
        {
            var connection = new SqliteConnection("Data Source=:memory:");
            connection.Open();
            options = new DbContextOptionsBuilder<BaseServiceDbContext>().UseSqlite(connection).Options;
            using var db = new BaseServiceDbContext(options);
            db.Database.EnsureCreated();
            return connection;
        }
    }
}
