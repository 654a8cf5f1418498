using AsystentDyrektora.Models;
using AsystentDyrektora.ViewModel;
using DomainModel;
using System;
using System.Collections.Generic;
using System.Linq;
using TwojAsystent.Infrastructure;
using TwojAsystent.ViewModel;
using Xunit;

namespace AsystentDyrektora.Tests
{
    public class CountersTests
    {
        [Fact]
        public void CounterCountsLoadedIdsNotYetDisplayed()
        {
            var signal = new CategoryNotificationViewModel(new CategoryNotification { Category = "news" });
            signal.SetNotifications(new List<int> { 1, 2, 2 });
            Assert.Equal(2, signal.SignalCounter);

            signal.AddLoadedItemsToDisplayed();
            signal.SetNotifications(new List<int> { 2, 3 });

            Assert.Equal(1, signal.SignalCounter);
        }

        [Fact]
        public void CalendarAndCounselingCountersTakeTheItemsIds()
        {
            var events = new[] { "5", "6" }.Select(id => new CalendarEvent(new CalendarEvent.SerializableItem { Id = id, Title = "Wydarzenie", PublishDate = "2026-12-24" })).ToList();
            var calendar = new CalendarNotificationViewModel(new CategoryNotification());
            var counseling = new CounselingNotificationViewModel(new CategoryNotification());

            calendar.SetNotifications(EventCalendarConverter.ConvertToDtoEventsCalendar(events));
            counseling.SetNotification(new List<dto.NotificationModel> { new dto.NotificationModel { Id = "7" } });

            Assert.Equal((2, 1), (calendar.SignalCounter, counseling.SignalCounter));
            calendar.AddLoadedItemsToDisplayed();
            Assert.Equal(0, calendar.SignalCounter);
        }

        [Fact]
        public void SavedSignalsAreReadBackByANewManager()
        {
            var category = "test-" + Guid.NewGuid();
            var manager = new SignalNotificationManager();
            var signal = new CategoryNotificationViewModel(manager.Get(category));
            signal.SetNotifications(new List<int> { 1, 2, 3 });
            signal.AddLoadedItemsToDisplayed();
            signal.SetNotifications(new List<int> { 4 });

            manager.Save();

            Assert.Equal(1, new SignalNotificationManager().Get(category).SignalCounter);
        }
    }
}
