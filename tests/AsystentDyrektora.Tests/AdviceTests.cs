using AsystentDyrektora.ViewModel;
using PortalApi;
using System.Linq;
using Xunit;

namespace AsystentDyrektora.Tests
{
    public class AdviceTests
    {
        private static Portal Start()
        {
            var user = new PortalUser { Login = "dyrektor@szkola.example", Password = "haslo", Token = "token-1" };
            foreach (var (id, date, updated) in new[] { ("1", "2021-05-01 10:00:00", true), ("2", "2024-01-01 10:00:00", true), ("3", "2025-01-01 10:00:00", false), ("4", "2021-02-01 10:00:00", true) })
            {
                user.Questions.Add(new Question { Id = id, StatusChangedDate = date, Text = "Pytanie " + id, Answer = "Odpowiedź " + id, Status = "answered", UpdatedForCustomer = updated });
            }
            var data = new PortalData();
            data.Users.Add(user);
            return new Portal(data);
        }

        [Fact]
        public void ValidTokenGetsUpdatedAnswersFromTheCutoffNewestFirst()
        {
            using var portal = Start();

            var answers = new NotificationViewModel().LoadModels(portal.ApiUrl, "token-1");

            Assert.Equal(new[] { "2", "1" }, answers.Select(item => item.Id));
        }

        [Fact]
        public void RejectedTokenLogsOutAndMissingTokenGetsNothing()
        {
            using var portal = Start();
            var loggedOut = 0;
            NotificationViewModel.LogoutUser = () => loggedOut++;

            Assert.Null(new NotificationViewModel().LoadModels(portal.ApiUrl, "token-x"));
            Assert.Equal(1, loggedOut);
            Assert.Null(new NotificationViewModel().LoadModels(portal.ApiUrl, null));
            Assert.Equal(1, loggedOut);
        }
    }
}
