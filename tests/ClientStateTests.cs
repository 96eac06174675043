/*
 * Checks four rules of the client state against fixed inputs and the in-memory service. It covers
 * how the sign-in reply is split into account fields and that a password saved in plain text still
 * reads back. It also checks that a request falls through a host list to one that answers, and
 * that generated backup domains stay fixed within a day and shift by one the next day.
 */
using System;
using System.Linq;
using Xunit;

namespace cyberel.Tests
{
    /// <summary>The rules the windows rest on: the sign-in reply's fields, the hosts a request goes to, the backup domains.</summary>
    public class ClientStateTests : AppTest
    {
        [Fact]
        public void refreshAcctDataReadsEachFieldOfTheSignInReply()
        {
            // The reply is split on '|' into 18 fields. Fields 4 and 5 carry a tab, and only the
            // text before it is expected. Fields 9 to 12 are Y/N flags, read as complaining,
            // needSetContactPhone, charged and needSetEmail. Field 16 is free text and field 17 is
            // parsed as an integer.
            string[] reply = "12.50|3.20|http://site.example/|INV9|390\tnew|380\told|||0.08元/条起|Y|Y|Y|N||||qq 123|7".Split('|');
            ClientState.refreshAcctData(reply);
            Assert.Equal("12.50", ClientState.leftAmount);
            Assert.Equal("3.20", ClientState.reward);
            Assert.Equal("http://site.example/", ClientState.officialWebsite);
            Assert.Equal("INV9", ClientState.inviteCode);
            Assert.Equal("390", ClientState.lastVer);
            Assert.Equal("380", ClientState.lastAvaVer);
            Assert.Equal("0.08元/条起", ClientState.smPrice);
            Assert.True(ClientState.complaining && ClientState.needSetContactPhone && ClientState.charged);
            Assert.False(ClientState.needSetEmail);
            Assert.Equal("qq 123", ClientState.contact);
            Assert.Equal(7, ClientState.inviteCntPay);
            // an error of two lines is no account data
            ClientState.refreshAcctData("ERROR:密码错误\n请重新登录".Split('\n'));
            Assert.Equal("12.50", ClientState.leftAmount);
        }

        [Fact]
        public void aPasswordSavedInPlainTextBeforeStillReads()
        {
            ClientState.setLocalString("myjiemakeypassword", "pw-old");
            Assert.Equal("pw-old", ClientState.getPassword());
        }

        [Fact]
        public void aRequestGoesOnToTheNextHostAndIsNullWhenNoneAnswers()
        {
            // Hosts are joined with '#'. The first one does not answer, so the notices can only
            // come from the service as the second host.
            Ui.pointAt("127.0.0.1:1#" + Ui.stub.address);
            Assert.Equal(string.Join("\n", Ui.stub.notices), ClientState.getStringData("getNotificationsZc", ""));
            Ui.pointAt("127.0.0.1:1#127.0.0.1:2");
            // With no host answering, the result is null rather than an error text.
            Assert.Null(ClientState.getStringData("getNotificationsZc", ""));
        }

        [Fact]
        public void generatedDomainsAreStableWithinADayAndChangeTheNext()
        {
            DateTime day = new DateTime(2026, 12, 18, 1, 0, 0);
            var today = DomainGenerator.GenerateDomains(day);
            Assert.Equal(today, DomainGenerator.GenerateDomains(day.AddHours(20)));
            Assert.Equal(5, today.Distinct().Count());
            var tomorrow = DomainGenerator.GenerateDomains(day.AddDays(1));
            Assert.NotEqual(today[0], tomorrow[0]);
            // The next day's list starts with one new domain, and the previous first four follow
            // it in order.
            Assert.Equal(today.Take(4), tomorrow.Skip(1));
        }
    }
}
