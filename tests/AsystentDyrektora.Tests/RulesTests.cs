using AsystentDyrektora.Models;
using System.ComponentModel;
using System.Linq;
using Xunit;

namespace AsystentDyrektora.Tests
{
    public class RulesTests
    {
        private static string Words(string word, int count)
        {
            return string.Join(" ", Enumerable.Repeat(word, count));
        }

        private static CalendarEvent Event(string title, string date = "2021-03-05")
        {
            return new CalendarEvent(new CalendarEvent.SerializableItem { Id = "1", Title = title, PublishDate = date });
        }

        private static Document Doc(string lead, string date = "2021-03-05")
        {
            return new Document(new Document.SerializableItem { Id = "1", Title = "Dokument", Description = lead, PublishedDate = date });
        }

        [Fact]
        public void CalendarShortDescriptionCutsAtFortyLetters()
        {
            Assert.Equal("Rada pedagogiczna", Event("Rada pedagogiczna").ShortDescription);
            // Ten four-letter words are exactly 40 letters and stay uncut; the eleventh word
            // pushes past the limit.
            Assert.Equal(Words("abcd", 10), Event(Words("abcd", 10)).ShortDescription);
            Assert.Equal(Words("abcd", 10) + " ...", Event(Words("abcd", 11)).ShortDescription);
            // Commas count toward the limit: four ten-character words reach 40. The comma on the
            // last kept word is dropped before " ...".
            Assert.Equal(Words("abcdefghi,", 3) + " abcdefghi ...", Event(Words("abcdefghi,", 5)).ShortDescription);
        }

        [Fact]
        public void DocumentDescriptionIsCleanedAndCutAtOneHundredLetters()
        {
            // Tags, embedded newlines and trailing whitespace are all removed.
            Assert.Equal("Krótki opis z odnośnikiem", Doc("<p>Krótki opis z <a\nhref='x'>odnośnikiem</a></p>\n ").Description);
            Assert.Equal("Krótki opis", Doc("Krótki opis").ShortDescription);
            // Exactly 100 characters still gets "..." here, unlike the calendar case. There is
            // also no space before it.
            Assert.Equal(Words("abcde", 20) + "...", Doc(Words("abcde", 20)).ShortDescription);
            Assert.Equal(Words("abcde", 20) + "...", Doc(Words("abcde", 21)).ShortDescription);
            // Ten ten-character words fill 100. The eleventh word goes, and the tenth loses its
            // comma.
            Assert.Equal(Words("abcdefghi,", 9) + " abcdefghi...", Doc(Words("abcdefghi,", 11)).ShortDescription);
        }

        [Fact]
        public void DatesAreFormattedInPolish()
        {
            Assert.Equal("05 marca 2021", Doc("Opis").FormattedDate);
            // Events omit the year, documents keep it.
            Assert.Equal("05 marca", Event("Wydarzenie").FormattedDate);
        }

        [Fact]
        public void PortalIconFollowsSelection()
        {
            var partner = new SelectPartnerModel();
            var changed = new System.Collections.Generic.List<string>();
            partner.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            Assert.Equal("/icons/empty_portal.png", partner.Icon);

            partner.IsSelected = true;

            Assert.Equal("/icons/filled_portal.png", partner.Icon);
            // Bindings refresh the icon only if changing IsSelected also raises "Icon".
            Assert.Contains("Icon", changed);
            partner.IsSelected = false;
            Assert.Equal("/icons/empty_portal.png", partner.Icon);
        }
    }
}
