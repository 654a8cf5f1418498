using AsystentDyrektora.Models;
using System.Collections.Generic;
using System.Linq;

namespace TwojAsystent.Infrastructure
{
    public static class EventCalendarConverter
    {
        public static List<dto.EventCalendar> ConvertToDtoEventsCalendar(List<CalendarEvent> events)
        {
            return events.Select(item => new dto.EventCalendar { Id = item.Id, Title = item.Title, DateFrom = item.DateFrom }).ToList();
        }
    }
}
