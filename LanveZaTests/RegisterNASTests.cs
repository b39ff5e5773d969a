/*
 * Runs Model.RegisterNAS through ModelCalls against a StubNas and checks the result codes and the
 * NAS pool. A first registration must be stored under the NAS's serial and a repeat must be
 * refused. Deleting the only folder must remove the NAS. A wrong password, and a share the server
 * reports as not syncing, must both be refused. One test calls the add dialog's private user-name
 * validator by reflection.
 */
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using LanveZa;
using LanveZa.Register;
using Xunit;

namespace LanveZaTests
{
    public class RegisterNASTests
    {
        [Fact]
        public void RegisteredShareIsKeptWithItsUserAndSerialUntilDeleted()
        {
            ModelCalls.Reset();
            using (var nas = new StubNas("docs").Start())
            {
                // The serial is set before registering so the pool entry can be looked up by it.
                nas.Settings.SerialNumber = "SN-42";

                Assert.Equal(Model.ModelResult.Success, ModelCalls.Register(nas.Host, "docs", "alice", "secret").Item1);
                var registered = Model.GetInstance.nasPool.Find("SN-42");
                Assert.Equal(nas.Host, registered.hostName);
                Assert.Equal("alice", registered.folderTable["docs"]);

                Assert.Equal(Model.ModelResult.Failed_MULTIPLE_REGISTER, ModelCalls.Register(nas.Host, "docs", "alice", "secret").Item1);

                // docs is the only folder, so the test expects the whole NAS to leave the pool, as
                // NASPool.RemoveFolder does once the folder table is empty.
                Assert.True(Model.DeleteFolder("SN-42", "docs"));
                Assert.Null(Model.GetInstance.nasPool.FindByHostName(nas.Host));
            }
        }

        [Fact]
        public void WrongPasswordIsAnInvalidAccount()
        {
            ModelCalls.Reset();
            using (var nas = new StubNas("docs").Start())
            {
                Assert.Equal(Model.ModelResult.Failed_INVALID_USER_ACCOUNT, ModelCalls.Register(nas.Host, "docs", "alice", "wrong").Item1);
                Assert.Empty(Model.GetInstance.nasPool.Data);
            }
        }

        [Fact]
        public void UserNameCheckOfTheDialogTakesHyphensAndRefusesOtherPunctuation()
        {
            using (var form = new NASAddForm())
            {
                // Reflection reaches the private text box and handler, so renaming either one
                // breaks this test at run time, not at compile time.
                var box = (TextBox)typeof(NASAddForm).GetField("userNameTextBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                var validating = typeof(NASAddForm).GetMethod("userNameTextBox_Validating", BindingFlags.NonPublic | BindingFlags.Instance);
                foreach (var name in new[] { "nas-user", "nas;user", "nas<user>" })
                {
                    box.Text = name;
                    var e = new CancelEventArgs();
                    validating.Invoke(form, new object[] { box, e });
                    // Only the hyphenated name may pass; for the other two names the handler must
                    // set Cancel.
                    Assert.Equal(name != "nas-user", e.Cancel);
                }
            }
        }

        [Fact]
        public void SerialGivenOnlyAfterSignInIsFound()
        {
            ModelCalls.Reset();
            using (var nas = new StubNas("docs").Start())
            {
                // With this set, the server's GetPortalInfo gives an empty serial and only the
                // signed-in call gives the real one, so registration must read the serial after
                // logging in.
                nas.Settings.SerialAfterLogin = true;

                Assert.Equal(Model.ModelResult.Success, ModelCalls.Register(nas.Host, "docs", "alice", "secret").Item1);
                Assert.NotNull(Model.GetInstance.nasPool.Find(nas.Settings.SerialNumber));
            }
        }

        [Fact]
        public void ShareThatDoesNotSyncIsRefused()
        {
            ModelCalls.Reset();
            using (var nas = new StubNas("docs", "local").Start())
            {
                // Only docs syncs, so registering local must fail and return the refused share's
                // name as its text.
                nas.Settings.SyncShares = new System.Collections.Generic.HashSet<string> { "docs" };

                var outcome = ModelCalls.Register(nas.Host, "local", "alice", "secret");
                Assert.Equal(Model.ModelResult.Failed_FOLDER_NOT_SUPPORT_DROPBOX, outcome.Item1);
                Assert.Equal("local", outcome.Item2);
            }
        }
    }
}
