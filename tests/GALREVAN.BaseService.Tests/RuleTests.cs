/*
 * These tests check the edge cases of the JSON text properties: null and plain-string labels,
 * blank text, malformed JSON, empty lists and how the partner's metadata text is formatted. Some
 * setters throw on bad JSON and some keep their earlier values, so each case is checked on the
 * exact type it concerns.
 */
using GALREVAN.BaseService.Entities;
using GALREVAN.Framework.Entities.Metadata;

namespace GALREVAN.BaseService.Tests
{
    /// <summary>The rules the jobs rest on: fallbacks, blank and malformed text, storage shapes.</summary>
    public class RuleTests
    {
        [Theory]
        [InlineData(typeof(BaseOrderEntity))]
        [InlineData(typeof(ResPartnerEntity))]
        public void Labels_drop_null_entries_read_plain_strings_and_clear_on_other_text(Type type)
        {
            // dynamic lets one test body use the same property names on two types that share no
            // declared interface here.
            dynamic entity = Activator.CreateInstance(type);

            entity.LabelsObjs = new List<LabelsObj> { new LabelsObj("1", "a", "x"), null };
            // Feeding the getter's text back into the setter drops the null entry, leaving a
            // single label.
            entity.LabelsJson = (string)entity.LabelsJson;
            Assert.Equal("a", ((List<LabelsObj>)entity.LabelsObjs).Single().Name);

            entity.LabelsJson = "[\"vip\"]";
            LabelsObj label = ((List<LabelsObj>)entity.LabelsObjs).Single();
            // A plain string becomes a label whose Id, Name and Value are all that string.
            Assert.Equal(("vip", "vip", "vip"), (label.Id, label.Name, label.Value));

            entity.LabelsJson = "{\"Id\":\"1\"}";
            // An object rather than an array leaves LabelsObjs null, without throwing.
            Assert.Null(entity.LabelsObjs);
        }

        [Fact]
        public void Order_address_clears_metadata_on_blank_text_and_throws_on_malformed_json()
        {
            var address = new BaseOrderAddressEntity { MetadataContent = "[{\"Key\":\"k\"}]" };

            // The address setter throws on malformed JSON, while blank text clears the list
            // without an error.
            Assert.ThrowsAny<Newtonsoft.Json.JsonException>(() => address.MetadataContent = "[{");
            address.MetadataContent = " ";

            Assert.Null(address.MetadataContentObjs);
        }

        [Fact]
        public void Partner_keeps_earlier_values_on_malformed_json_and_clears_them_on_blank_text()
        {
            var partner = new ResPartnerEntity { UserInfoJson = "{\"Username\":\"an\"}", MetadataContent = "[{\"Name\":\"a\"}]", MetadataJson = "[{\"Name\":\"b\"}]" };

            // All three properties get the same malformed text; the partner doesn't throw and
            // keeps its earlier objects.
            partner.UserInfoJson = partner.MetadataContent = partner.MetadataJson = "[{";
            Assert.Equal("an", partner.UserInfo.Username);
            Assert.Equal("a", partner.MetadataContentObjs.Single().Name);
            Assert.Equal("b", partner.MetadataObj.Single().Name);

            partner.UserInfoJson = partner.MetadataContent = partner.MetadataJson = " ";
            Assert.Null(partner.UserInfo);
            Assert.Null(partner.MetadataContentObjs);
            Assert.Null(partner.MetadataObj);
        }

        [Fact]
        public void Calendar_event_stores_empty_attendees_as_null_and_empty_histories_as_brackets()
        {
            var attendees = new List<string> { "an" };
            var attendeesInfo = new List<EventAttendee> { new EventAttendee() };
            var calendarEvent = new CalendarEvent { EventHistoriesObject = new List<EventHistory>(), AttendeesList = attendees, AttendeesInfoObj = attendeesInfo };

            // An empty history list is stored as "[]", not as null.
            Assert.Equal("[]", calendarEvent.EventHistories);
            calendarEvent.EventHistories = " ";
            Assert.Null(calendarEvent.EventHistoriesObject);

            calendarEvent.Attendees = calendarEvent.AttendeesInfo = " ";
            // Blank text empties the existing attendee lists in place, so they stay the same
            // instances, and the text properties then read null.
            Assert.Same(attendees, calendarEvent.AttendeesList);
            Assert.Same(attendeesInfo, calendarEvent.AttendeesInfoObj);
            Assert.Empty(attendees);
            Assert.Empty(attendeesInfo);
            Assert.Null(calendarEvent.Attendees);
            Assert.Null(calendarEvent.AttendeesInfo);
        }

        [Fact]
        public void Partner_metadata_json_keeps_vietnamese_readable_leaves_out_nulls_and_loads_any_casing()
        {
            var partner = new ResPartnerEntity { MetadataObj = new() { new MetaField { Name = "ghi chú", Value = "Giao hàng" } } };

            Assert.Equal("[{\"Name\":\"ghi chú\",\"Value\":\"Giao hàng\"}]", partner.MetadataJson);

            // Keys written in any letter case still load.
            partner.MetadataJson = "[{\"name\":\"a\",\"VALUE\":\"b\"}]";
            Assert.Equal(("a", "b"), (partner.MetadataObj.Single().Name, partner.MetadataObj.Single().Value));
        }
    }
}
