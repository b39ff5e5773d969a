/*
 * Saves one NAS through Model's settings, replaces the pool with an empty one and loads again. The
 * test then expects the host and the folder's user to come back, and the user's session id to come
 * back empty. The assembly attribute turns off parallel test runs, because these tests share
 * Model's singleton pools.
 */
using LanveZa;
using LanveZa.InfoPool;
using NASAPI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanveZaTests
{
    public class ModelSettingsTests
    {
        [Fact]
        public void SavedSettingsAreReadBackWithSessionIdsBlanked()
        {
            var nas = new NAS { hostName = "localhost", serialNumber = "SN-1" };
            nas.folderTable["docs"] = "alice";
            nas.userInfoTable["alice"] = "sid-1";
            Model.GetInstance.nasPool = new NASPool();
            Model.GetInstance.nasPool.Add(nas);

            Model.GetInstance.SaveSettings();
            Model.GetInstance.nasPool = new NASPool();
            Model.GetInstance.LoadSettings();

            var loaded = Model.GetInstance.nasPool.Find("SN-1");
            Assert.Equal("localhost", loaded.hostName);
            Assert.Equal("alice", loaded.folderTable["docs"]);
            Assert.Equal("", loaded.userInfoTable["alice"]);
        }
    }
}
