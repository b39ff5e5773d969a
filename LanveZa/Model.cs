/*
 * Holds the app's one shared state: a pool of registered NAS devices and a pool of shared-link
 * history, both loaded from and saved to XML files under the user's personal setting folder.
 * RegisterNAS checks a device through its API (Dropbox feature, login, serial number, share test)
 * and records the host, share, user and session. CreateSharedLink splits a UNC path and makes sure
 * that share is registered with a working session, asking through a dialog if it is not, then
 * requests a share URL. Both report through callbacks with a ModelResult. Registering and deleting
 * shares end in UpdateSharedFoldersSC, which rebuilds the shortcut folder and saves the settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using NASAPI;
using NASAPI.Dropbox;
using NASAPI.Generic;
using NASAPI.Auth;
using NASAPI.Utility;

using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace LanveZa
{
	using InfoPool;

	public class Model
    {
        /// <summary>
        /// Codes passed to the onMessage callbacks; Progress is the only one that is not final, and
        /// only CreateSharedLink sends it, before any work starts.
        /// </summary>
        public enum ModelResult
        {
            Success = 0,
            Failed_INVALID_FILE = 1,
            Failed_NAS_NOT_FOUND = 2,
            Failed_DROPBOX_NOT_SUPPORTED = 3,
            Failed_INVALID_SERIAL = 4,
            Failed_INVALID_USER_ACCOUNT = 5,
            Failed_FOLDER_NOT_SUPPORT_DROPBOX = 6,
            Failed_CREATE_SHARED_LINK = 7,
            Failed_DROPBOX_SYNC_UNAVAILABLE = 8,
            Failed_DROPBOX_SYNC_UPLOAD = 9,
            Failed_MULTIPLE_REGISTER = 10,
            Failed = 11,
            Progress = 12, 
        }

        /// <summary>
        /// The paths are joined by plain concatenation, so AppSettingFolderName must carry its own
        /// leading backslash.
        /// </summary>
        static readonly string settingFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + Properties.Settings.Default.AppSettingFolderName;
        static readonly string sharedFoldersPath = settingFolderPath + @"\SharedFolder";
        static readonly string xmlPath = settingFolderPath + @"\modelSettings.xml";
        static readonly string sharedLinkHistPath = settingFolderPath + @"\sharedLinkHist.xml";
        
		private static Model mInstance;

        public static Model GetInstance { get { return mInstance; } }

        /// <summary>
        /// Both pools are replaced wholesale by LoadSettings, so callers should read them through
        /// GetInstance each time rather than keep an old reference.
        /// </summary>
        public volatile NASPool nasPool = new NASPool();
        public volatile SharedLinkPool sharedLinkPool = new SharedLinkPool();

        /// <summary>
        /// Runs once before first use, so GetInstance is never null and the single semaphore is
        /// shared by all CreateSharedLink calls.
        /// </summary>
        static Model()
        {
            mInstance = new Model();
            _semaphore = new SemaphoreSlim(1 , 1);
        }


		private Model() { }
        ~Model() { }

        /// <summary>
        /// Reads both XML files and replaces both pools with the results; it returns true whatever
        /// was read.
        /// </summary>
        public bool LoadSettings()
        {
            {
                //表示データを読み込む
                nasPool = FactoryWithXML<NASPool>.Load(xmlPath);
            }
            sharedLinkPool = FactoryWithXML<SharedLinkPool>.Load(sharedLinkHistPath);
            return true;
        }

        public bool SaveSettings()
        {

            // Session IDs are blanked before saving so only user names reach the XML file; the
            // sessions in memory are put back afterwards.
            var sessions = new Dictionary<NAS, Dictionary<string, string>>();
            foreach (var item in nasPool.Data)
            {
                // The old table is kept by NAS reference, and the loop below rebuilds it with the
                // same user names and blank values. For example, {"alice": sid} is written out as
                // {"alice": ""}.
                sessions[item.Value] = item.Value.userInfoTable;
                item.Value.userInfoTable = new Dictionary<string, string>();
                foreach (var item2 in sessions[item.Value])
                {
                    item.Value.userInfoTable.Add(item2.Key, "");
                }
            }

            FactoryWithXML<NASPool>.Save(xmlPath, nasPool);
            foreach (var session in sessions)
            {
                session.Key.userInfoTable = session.Value;
            }
            FactoryWithXML<SharedLinkPool>.Save(sharedLinkHistPath, sharedLinkPool);

            return true;
        }

        /// <summary>
        /// Clipboard calls need a single-threaded apartment, so the text is set on a new STA
        /// thread; Join blocks the caller until it is done.
        /// </summary>
        public static void CopyClipBoard(string message)
        {
            var thread = new Thread(() => Clipboard.SetText(message));

            thread.SetApartmentState(ApartmentState.STA);

            thread.Start();
            thread.Join();
        }

        /// <summary>
        /// Splits a UNC path into host, share and the rest. Tracing @"\\nas1\share\dir\a.txt": the
        /// first regex matches "\\nas1\", which gives host "nas1". Removing "\\nas1\" leaves
        /// "share\dir\a.txt", where the second regex matches "share\", so file is "dir\a.txt" and
        /// folder is "share". Input without backslashes matches nothing, leaving host and folder
        /// empty and the whole text as file, and it still returns true.
        /// </summary>
        static bool SepFilePath(string fullPath, out string host, out string folder, out string file)
        {
            bool ret = false;

            host = "";
            folder = "";
            file = "";
            try
            {
                var regex = new Regex(@"[\\].[^\\]*[\\]");

                host = regex.Match(fullPath).Value.Replace(@"\", "");

                regex = new Regex(@"[^\\]*[\\]");
                folder = fullPath.Replace(@"\\" + host +  @"\", "");
                var folderTemp = regex.Match(folder);
                // Only the leading share name goes; a later segment spelled like it stays.
                file = folder.Substring(folderTemp.Value.Length);
                folder = folderTemp.Value.Replace(@"\", "");
                ret = true;
            }
            catch(Exception e)
            {
                EventLog.WriteError(e);
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// The checks run in a fixed order, each on a worker thread, and the first one that fails
        /// sends its code and returns. The login sid is needed by the later calls, and the serial
        /// number keys the NAS in the pool. The Success message is sent only after the try block
        /// has finished with nothing thrown.
        /// </summary>
        public static async void RegisterNAS(string hostName, string folderName, string userName, string password, Action<ModelResult, string> onMessage)
        {
            string serial_number = "";

            NAS nas;

            try
            {
                var nasFeature = new GetNasFeature();
                nasFeature.query.params_.key = "SUPPORT_DROPBOX";

                if (!await Task.Run(() => nasFeature.Request(hostName, 5000)))
                {
                    onMessage(ModelResult.Failed_DROPBOX_NOT_SUPPORTED, hostName);
                    return;
                }

                var authLogin = new Login();
                authLogin.query.params_.username = userName;
                authLogin.query.params_.password = password;

                if (!await Task.Run(() => authLogin.Request(hostName, 5000)))
                {
                    onMessage(ModelResult.Failed_INVALID_USER_ACCOUNT, userName);
                    return;
                }

                var portalInfo = new GetPortalInfo();
                if (!await Task.Run(() => portalInfo.Request(hostName, 5000)))
                {
                    onMessage(ModelResult.Failed_NAS_NOT_FOUND, hostName);
                    return;
                }
                serial_number = portalInfo.reply.result.serial_number;
                // When the unauthenticated portal info gives no serial number, it is asked for
                // again with the login sid.
                if (String.IsNullOrEmpty(serial_number))
                {
                    var portalInfoAuthNeed = new GetPortalInfoAuthNeed();
                    portalInfoAuthNeed.query.params_.sid = authLogin.reply.result.sid;

                    if (!await Task.Run(() => portalInfoAuthNeed.Request(hostName, 5000)))
                    {
                        onMessage(ModelResult.Failed_NAS_NOT_FOUND, hostName);
                        return ;
                    }

                    serial_number = portalInfoAuthNeed.reply.result.serial_number;
                }

                var testConnect = new TestConnect();
                testConnect.query.params_.sid = authLogin.reply.result.sid;
                testConnect.query.params_.share_folder = folderName;

                if (!await Task.Run(() => testConnect.Request(hostName, 5000)))
                {
                    onMessage(ModelResult.Failed_FOLDER_NOT_SUPPORT_DROPBOX, folderName);
                    return;
                }
                // A request that succeeds can still report the share as unavailable, and that is
                // treated the same as a failed request.
                if (testConnect.reply.result.is_available == 0)
                {
                    onMessage(ModelResult.Failed_FOLDER_NOT_SUPPORT_DROPBOX, folderName);
                    return;
                }

                // Devices are matched by serial number, not by host name, so a device reached
                // under a new host name updates its existing entry.
                nas = GetInstance.nasPool.Find(serial_number);
                if (nas == null)
                {
                    nas = new NAS();
                }
                else if (nas.folderTable.ContainsKey(folderName)
                    && nas.folderTable[folderName] == userName)
                {
                    // The same share with the same user is already registered: the session and
                    // host are refreshed and the NAS is added again, but the shortcuts are not
                    // rebuilt and the result is reported as Failed_MULTIPLE_REGISTER.
                    nas.userInfoTable[userName] = authLogin.reply.result.sid;
                    nas.hostName = hostName;
                    GetInstance.nasPool.Add(nas);
                    onMessage(ModelResult.Failed_MULTIPLE_REGISTER, hostName + @"\" + folderName);
                    return;
                }

                nas.folderTable[folderName] = userName;
                nas.userInfoTable[userName] = authLogin.reply.result.sid;
                nas.serialNumber = serial_number;
                nas.hostName = hostName;
                GetInstance.nasPool.Add(nas);
                // Rebuilds the shortcuts and also saves the settings, which makes the new
                // registration persistent.
                UpdateSharedFoldersSC();

            }
            catch(Exception e)
            {
                EventLog.WriteError(e);
                onMessage(ModelResult.Failed, "Internal Error");
                return;
            }
            onMessage(ModelResult.Success, hostName + @"\" + folderName);


        }

        /// <summary>
        /// The shortcuts are rebuilt and the settings saved whether or not RemoveFolder found
        /// anything to remove.
        /// </summary>
        public static bool DeleteFolder(string key, string folderName)
        {
            var ret = GetInstance.nasPool.RemoveFolder(key, folderName);
            UpdateSharedFoldersSC();
            
            return ret;
        }


        static SemaphoreSlim _semaphore;
        /// <summary>
        /// Sends Progress first, then exactly one final message, except when the user cancels a
        /// registration dialog. That return leaves through the finally, which releases the
        /// semaphore, so the caller has only seen Progress. On failure, the third callback argument
        /// carries the error text instead of a URL.
        /// </summary>
        public static async void CreateSharedLink(string filePath, Action<string, ModelResult, string> onMessage)
        {
            ModelResult result = ModelResult.Progress;
            string request_url = "";

            onMessage(filePath, result, request_url);

            try
            {
                string hostName;
                string folderName;
                string fileName;

                if (!SepFilePath(filePath, out hostName, out folderName, out fileName))
                {
                    onMessage(filePath, ModelResult.Failed_INVALID_FILE, request_url);
                    return;
                }

                var nasFeature = new GetNasFeature();
                nasFeature.query.params_.key = "SUPPORT_DROPBOX";

                if (!await Task.Run(() => nasFeature.Request(hostName, 5000)))
                {
                    onMessage(filePath, ModelResult.Failed_DROPBOX_NOT_SUPPORTED, request_url);
                    return;
                }

                string sid = "";
                
                // Only one call at a time may look up the pool and show registration dialogs, so
                // several files sent at once ask for a given share only once. Later callers then
                // find it registered.
                await _semaphore.WaitAsync();
                try
                {
                    
                    var nas = GetInstance.nasPool.FindByHostName(hostName);
                    // The dialog repeats until the share is found under this host name or the user
                    // cancels; the pool is searched again after each dialog.
                    while(nas == null || !nas.folderTable.ContainsKey(folderName))
                    {
                        using (Register.NASAddForm form = new Register.NASAddForm(hostName, folderName))
                        {
                            form.StartPosition = FormStartPosition.CenterScreen;
                            form.ShowInTaskbar = true;
                            form.ShowDialog();
                            if (form.DialogResult == DialogResult.Cancel)
                            {
                                return;
                            }
                        }
                        nas = GetInstance.nasPool.FindByHostName(hostName);
                    }  

                    var userName = nas.folderTable[folderName];

                    // Session ids read back from the file are the blanks SaveSettings wrote, so
                    // after a restart the test below fails and the dialog asks for the password
                    // again.
                    sid = nas.userInfoTable[userName];

                    //DropBox
                    var testConnect = new TestConnect();
                    testConnect.query.params_.sid = sid;
                    testConnect.query.params_.share_folder = folderName;

                    // This check runs synchronously while the semaphore is held. After each dialog
                    // the sid is read again from the table, so that a session stored while the
                    // dialog was open is used.
                    while(!testConnect.Request(hostName, 5000) || testConnect.reply.result.is_available == 0)
                    {
                        using (Register.NASAddForm form = new Register.NASAddForm(hostName, folderName, userName))
                        {
                            form.StartPosition = FormStartPosition.CenterScreen;
                            form.ShowInTaskbar = true;
                            form.ShowDialog();
                            if (form.DialogResult == DialogResult.Cancel)
                            {
                                return;
                            }
                        }
                        sid = nas.userInfoTable[userName];

                        //DropBox
                        testConnect.query.params_.sid = sid;
                        testConnect.query.params_.share_folder = folderName;
                    }
                }
                catch(Exception e)
                {
                    throw e;
                }
                finally
                {
                    _semaphore.Release();
                }
                 
                

                var createSharedLink = new GetShareUrl();
                // The rest of the path after the share is sent with forward slashes, for example
                // "dir\a.txt" becomes "dir/a.txt".
                createSharedLink.query.params_.file_path = fileName.Replace(@"\", "/");
                createSharedLink.query.params_.share_folder = folderName;
                createSharedLink.query.params_.sid = sid;

                if (!await Task.Run(() => createSharedLink.Request(hostName, 5000)))
                {
                    try
                    {
                        
                        // An error text containing "Upload" is reported as an upload failure, and
                        // any other error text as sync unavailable. A missing error object throws
                        // and is reported as Failed with the exception message.
                        if (createSharedLink.reply.error.data.Contains("Upload"))
                        {
                            onMessage(filePath, ModelResult.Failed_DROPBOX_SYNC_UPLOAD, request_url);
                            return;
                        }
                        else
                        {
                            onMessage(filePath, ModelResult.Failed_DROPBOX_SYNC_UNAVAILABLE, request_url);
                            return;
                        }
                    }
                    catch (Exception e)
                    {
                        onMessage(filePath, ModelResult.Failed, e.Message);
                        return;
                    }
                }
                request_url = createSharedLink.reply.result.share_url;
                result = ModelResult.Success;
            }
            catch (Exception e)
            {
                EventLog.WriteError(e);
                result = ModelResult.Failed;
                request_url = e.Message;
            }
            onMessage(filePath, result, request_url);

        }

        /// <summary>
        /// Creates a shell COM object from the CLSID by late binding, calls CreateShortcut, sets
        /// TargetPath and IconLocation, then Save. Both runtime callable wrappers are released at
        /// once, rather than waiting for garbage collection.
        /// </summary>
        static void CreateSC(string scPath, string dstPath)
        {
            var shell = Type.GetTypeFromCLSID(new Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8"));

            var instance = Activator.CreateInstance(shell);
            var scObject = shell.InvokeMember("CreateShortcut", BindingFlags.InvokeMethod, null, instance, new object[] { scPath });
            shell.InvokeMember("TargetPath", BindingFlags.SetProperty, null, scObject, new object[] { dstPath });
            shell.InvokeMember("IconLocation", BindingFlags.SetProperty, null, scObject, new object[] { Path.GetDirectoryName(dstPath) + ",0" });
            shell.InvokeMember("Save", BindingFlags.InvokeMethod, null, scObject, null);

            System.Runtime.InteropServices.Marshal.FinalReleaseComObject(scObject);
            System.Runtime.InteropServices.Marshal.FinalReleaseComObject(instance);
        }

        /// <summary>
        /// Every .lnk file is deleted and one shortcut is made per registered share, so the folder
        /// mirrors the pool exactly. For share "share" on host "nas1", that is "share (nas1).lnk"
        /// pointing to \\nas1\share. The settings are saved at the end, and true means the folder
        /// and save steps did not throw.
        /// </summary>
        static bool UpdateSharedFoldersSC()
        {
            bool ret = false;
            try
            {
                if(!Directory.Exists(sharedFoldersPath))
                {
                    Directory.CreateDirectory(sharedFoldersPath);
                }
                foreach(var item in Directory.GetFiles(sharedFoldersPath, "*.lnk"))
                {
                    File.Delete(item);
                }

                foreach (var item in GetInstance.nasPool.Data)
                {
                    foreach(var folder in item.Value.folderTable)
                    {
                        // Shortcut names carry the host too, so equal share names on two devices
                        // get a shortcut each.
                        string scPath = Path.Combine(sharedFoldersPath, folder.Key + " (" + item.Value.hostName + ").lnk");
                        string dstPath = Path.Combine(@"\\" + item.Value.hostName + @"\" + folder.Key);

                        // A shortcut that cannot be made (no Shell COM object under Mono) is
                        // logged, and the others and the save still run.
                        try
                        {
                            CreateSC(scPath, dstPath);
                        }
                        catch (Exception e)
                        {
                            EventLog.WriteError(e);
                        }
                    }
                }
                GetInstance.SaveSettings();

                ret = true;
            }
            catch(Exception e)
            {
                EventLog.WriteError(e);
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// The shortcuts are rebuilt first, so the opened folder matches the current pool.
        /// </summary>
        public static void OpenSharedFolders()
        {
            try
            {
                UpdateSharedFoldersSC();
                Util.ShellOpen(sharedFoldersPath);
            }
            catch(Exception e)
            {
                EventLog.WriteError(e);
            }
        }

        /// <summary>
        /// Removes the whole setting folder recursively, both XML files and the shortcuts included;
        /// errors are only logged.
        /// </summary>
        public static void DeleteSettingFolder()
        {
            try
            {
                if (Directory.Exists(settingFolderPath))
                {
                    Directory.Delete(settingFolderPath, true);
                }
            }
            catch (Exception e)
            {
                EventLog.WriteError(e);
            }
        }
    }
}
