/*
 * Calls NASAPI's Login and Share.GetList requests directly against a StubNas started with the
 * given shares. The sid from a successful login is passed to GetList, which must name the shares
 * in order and report their count. A wrong password must make Request return false, with an error
 * and no result.
 */
using System.Linq;
using NASAPI.Auth;
using NASAPI.Share;
using Xunit;

namespace LanveZaTests
{
    public class NASAPITests
    {
        [Fact]
        public void SignInThenShareListGivesTheSharesOfTheFolder()
        {
            using (var nas = new StubNas("docs", "photos").Start())
            {
                var login = new Login();
                login.query.params_.username = "alice";
                login.query.params_.password = "secret";
                Assert.True(login.Request(nas.Host));

                var list = new GetList();
                list.query.params_.sid = login.reply.result.sid;
                Assert.True(list.Request(nas.Host));
                Assert.Equal(new[] { "docs", "photos" }, list.reply.result.shares.Select(s => s.name));
                Assert.Equal(2, list.reply.result.count);
            }
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            using (var nas = new StubNas("docs").Start())
            {
                var login = new Login();
                login.query.params_.username = "alice";
                login.query.params_.password = "wrong";
                Assert.False(login.Request(nas.Host));
                Assert.Null(login.reply.result);
                Assert.NotNull(login.reply.error);
            }
        }
    }
}
