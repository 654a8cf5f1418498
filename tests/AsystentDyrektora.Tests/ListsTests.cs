using AsystentDyrektora.Models;
using AsystentDyrektora.ViewModel;
using Helpers.Managers;
using PortalApi;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace AsystentDyrektora.Tests
{
    public class ListsTests
    {
        private static DocumentItem Doc(string id, int index, double days, string lead = "Opis")
        {
            return new DocumentItem { DocId = id, Index = index, Title = "Dokument " + id, Url = "http://portal/" + id, LeadText = lead, CreatedDate = Portal.Day(days), PublishedDate = Portal.Day(days) };
        }

        private static T Wait<T>(TaskCompletionSource<T> completion)
        {
            Assert.True(completion.Task.Wait(TimeSpan.FromSeconds(10)), "no event raised");
            return completion.Task.Result;
        }

        [Fact]
        public void CalendarKeepsTheNextEventsFromTodayInOrder()
        {
            var data = new PortalData();
            foreach (var (id, days) in new[] { ("1", -1.0), ("2", 5.0), ("3", 1.0), ("4", 2.0) })
            {
                data.Calendar.Add(new CalendarItem { Id = id, Title = "Wydarzenie " + id, Url = "http://portal/" + id, DateFrom = Portal.Day(days) });
            }
            using var portal = new Portal(data);
            var model = new CalendarViewModel();

            model.LoadModels(portal.ApiUrl, 2);

            Assert.Equal(new[] { "3", "4" }, model.CalendarEvents.Select(item => item.Id));
        }

        [Fact]
        public void CalendarAtAnAddressThatAnswersNothingThrowsUrlException()
        {
            var address = Portal.Closed();

            var exception = Assert.Throws<UrlException>(() => new CalendarViewModel().LoadModels(address));

            Assert.StartsWith(address + "calendar?", exception.Url);
        }

        [Fact]
        public void DocumentsOfTwoIndexesComeNewestFirstWithTheLastShownWithoutBorder()
        {
            var data = new PortalData();
            data.Documents.AddRange(new[] { Doc("1", 1, -3, "<p>Nowy\n regulamin</p> "), Doc("2", 2, -1), Doc("3", 3, -2), Doc("4", 1, -5) });
            using var portal = new Portal(data);
            var model = new DocumentViewModel();
            var completion = new TaskCompletionSource<ObservableCollection<Document>>();
            model.CompletedEvent = documents => completion.SetResult(documents);

            model.LoadModels(portal.ApiUrl, new List<int> { 1, 2 }, 5);

            var shown = Wait(completion);
            Assert.Equal(new[] { "2", "1", "4" }, shown.Select(item => item.Id));
            Assert.Equal("Nowy regulamin", shown[1].Description);
            Assert.Equal(new[] { true, true, false }, shown.Select(item => item.HasBorder));
        }

        [Fact]
        public void DocumentsAtAFailingAddressRaiseErrorEvent()
        {
            var model = new DocumentViewModel();
            var completion = new TaskCompletionSource<Exception>();
            model.ErrorEvent = exception => completion.SetResult(exception);

            model.LoadModels(Portal.Closed(), new List<int> { 1 }, 5);

            Assert.NotNull(Wait(completion));
        }

        [Fact]
        public void NewsUnderTwoDaysOldIsMarkedUntilClicked()
        {
            var data = new PortalData();
            data.Documents.AddRange(new[] { Doc("1", 1, -1), Doc("2", 1, -3) });
            using var portal = new Portal(data);
            var model = new NewsViewModel();
            var completion = new TaskCompletionSource<ObservableCollection<News>>();
            model.CompletedEvent = news => completion.SetResult(news);

            model.LoadModels(portal.ApiUrl, new List<int> { 1 }, 5);

            var shown = Wait(completion);
            var fresh = shown[0];
            var old = shown[1];
            Assert.Equal(("icons/green_dot.png", "Bold"), (fresh.DotIcon, fresh.FontWeight));
            Assert.Equal(("", "Regular"), (old.DotIcon, old.FontWeight));
            fresh.Clicked = true;
            Assert.Equal(("", "Regular"), (fresh.DotIcon, fresh.FontWeight));
        }
    }
}
