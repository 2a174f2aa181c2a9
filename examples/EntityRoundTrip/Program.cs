// Saves one record of each entity to an in-memory SQLite database, reads them back in a fresh
// context and prints, for each, its table and what came back through its JSON text columns.
using System.ComponentModel.DataAnnotations;
using GALREVAN.BaseService.Entities;
using GALREVAN.BaseService.Examples;
using GALREVAN.Framework.Entities;
using GALREVAN.Framework.Entities.Enums;
using GALREVAN.Framework.Entities.Metadata;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;

// An in-memory SQLite database lives only as long as its connection, so the connection is opened
// once and both contexts below share it.
using var connection = new SqliteConnection("Data Source=:memory:");
connection.Open();
// Both contexts get these options, so they reach the same open connection and the same database.
var options = new DbContextOptionsBuilder<BaseServiceDbContext>().UseSqlite(connection).Options;

using (var db = new BaseServiceDbContext(options))
{
    // EnsureCreated builds the tables from the context's model; without it SaveChanges finds no
    // tables.
    db.Database.EnsureCreated();
    // The same list is handed to several entities below, and each one's copy is read back from its
    // own column.
    var metadata = new List<MetadataValue> { new MetadataValue { Key = "channel", Value = "web" } };
    db.Add(new BaseOrderEntity
    {
        Name = "Order 1", Type = "retail", OrderNumber = "SO-0001",
        MetadataObjs = metadata,
        MetadataContentObjs = new List<MetadataValue> { new MetadataValue { Key = "note", Value = "gift" } },
        LabelsObjs = new List<LabelsObj> { new LabelsObj("1", "urgent", "u"), new LabelsObj("2", "vip", "v") },
    });
    // The status is set through its enum view and read back through StatusObj.
    db.Add(new BaseOrderFormEntity { Type = "retail", StatusObj = StatusEnum.Initialized, MetadataObjs = metadata });
    db.Add(new BaseOrderAddressEntity { Name = "Nguyễn Văn A", MetadataContentObjs = metadata });
    db.Add(new CalendarEvent
    {
        Title = "Kick-off",
        EventHistoriesObject = new List<EventHistory> { new EventHistory { ModifiedUser = "admin", Actions = "created" } },
        EventDetailObject = new EventDetails { EventType = "meeting", Color = "#00f" },
        AttendeesList = new List<string> { "an", "binh" },
        AttendeesInfoObj = new List<EventAttendee> { new EventAttendee { Username = "an", UserFullname = "Trần An" } },
        MetadataContentObjs = metadata,
    });
    db.Add(new Comment { ObjectType = "order", Message = "Looks good" });
    db.Add(new Reaction { ObjectType = "order", TheReaction = "like" });
    db.Add(new Feedback
    {
        FeedbackName = "Late delivery", StatusObj = StatusEnum.Initialized, MetadataContentObjs = metadata,
        FeedbackProcesses = new List<FeedbackProcess> { new FeedbackProcess { Username = "support", Content = "called back" } },
    });
    // LabelsJson is given as an array of plain strings, which the partner reads as labels whose
    // Id, Name and Value are each that string.
    db.Add(new ResPartnerEntity
    {
        Name = "Công ty ABC", IsActive = true,
        UserInfo = new UserInfo { UserId = Guid.NewGuid(), Username = "abc" },
        LabelsJson = "[\"khách quen\", \"đại lý\"]",
        MetadataContentObjs = new List<MetaField> { new MetaField { Name = "tier", Value = "gold" } },
        MetadataObj = new List<MetaField> { new MetaField { Name = "ghi chú", Value = "Giao hàng buổi sáng" } },
    });
    // Id is not set here, because the database generates it on insert.
    db.Add(new ResPartnerMapUserEntity { UserId = Guid.NewGuid(), ResPartnerId = Guid.NewGuid(), ApplicationId = Guid.NewGuid() });
    // One SaveChanges writes all nine records; disposing the context afterwards drops them from
    // tracking.
    db.SaveChanges();
}

// This context starts with nothing tracked, so each Single below loads a row from the database
// rather than returning an instance added above.
using (var db = new BaseServiceDbContext(options))
{
    // GetTableName gives the name EF Core mapped for T: the [Table] name if one is set, otherwise
    // the DbSet name.
    void Show<T>(string columns) where T : class =>
        Console.WriteLine($"{db.Model.FindEntityType(typeof(T))!.GetTableName()}: {columns}");

    // Single throws unless the table holds exactly one row, and each table received one record
    // above.
    var order = db.Orders.Single();
    Show<BaseOrderEntity>($"Metadata={order.Metadata} MetadataContent={order.MetadataContent} LabelsJson={order.LabelsJson}");
    var form = db.OrderForms.Single();
    Show<BaseOrderFormEntity>($"StatusObj={form.StatusObj} Metadata={form.Metadata}");
    Show<BaseOrderAddressEntity>($"MetadataContent={db.OrderAddresses.Single().MetadataContent}");
    var calendarEvent = db.CalendarEvents.Single();
    Show<CalendarEvent>($"EventHistories={calendarEvent.EventHistories} EventDetail={calendarEvent.EventDetail} " +
        $"Attendees={calendarEvent.Attendees} AttendeesInfo={calendarEvent.AttendeesInfo} MetadataContent={calendarEvent.MetadataContent}");
    Show<Comment>($"ObjectType={db.Comments.Single().ObjectType}");
    Show<Reaction>($"ObjectType={db.Reactions.Single().ObjectType}");
    var feedback = db.Feedback.Single();
    Show<Feedback>($"StatusObj={feedback.StatusObj} MetadataContent={feedback.MetadataContent} FeedbackProcessesJson={feedback.FeedbackProcessesJson}");
    var partner = db.Partners.Single();
    Show<ResPartnerEntity>($"IsActive={partner.IsActive} UserInfoJson={partner.UserInfoJson} LabelsJson={partner.LabelsJson} " +
        $"MetadataContent={partner.MetadataContent} MetadataJson={partner.MetadataJson}");
    var link = db.PartnerUsers.Single();
    Show<ResPartnerMapUserEntity>($"Id={link.Id} ApplicationId={link.ApplicationId}");

    // The schema that EnsureCreated made: its tables, and the columns of the partner table.
    var tables = db.Database.SqlQuery<string>($"SELECT name AS Value FROM sqlite_master WHERE type = {"table"} ORDER BY name");
    // SqlQuery of a scalar type reads a column named Value, hence the alias in the query above,
    // and the interpolated "table" is sent as a parameter; the query runs when string.Join
    // enumerates it.
    Console.WriteLine("Tables: " + string.Join(", ", tables));
    var columns = db.Database.SqlQuery<string>($"SELECT name AS Value FROM pragma_table_info({"ResPartner"})");
    Console.WriteLine("ResPartner columns with Active: " + string.Join(", ", columns.Where(c => c.Contains("Active"))));
}

// This step needs no database, because validation runs on the object alone.
var comment = new Comment { ObjectType = new string('x', 21) };
var errors = new List<ValidationResult>();
// validateAllProperties makes the length rule on ObjectType count, so the 21-character value fails
// the 20-character limit and adds its message to errors.
Validator.TryValidateObject(comment, new ValidationContext(comment), errors, validateAllProperties: true);
Console.WriteLine("Comment with a 21-character ObjectType: " + string.Join("; ", errors.Select(e => e.ErrorMessage)));
