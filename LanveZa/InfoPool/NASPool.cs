/*
 * Stores registered NAS entries in a serialisable dictionary. Add files each entry under
 * nas.GetUniqueKey and overwrites any entry with that key, while Find and RemoveFolder look
 * entries up by serial number. RemoveFolder drops one shared folder and removes the whole NAS once
 * its folder table is empty.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using NASAPI;

namespace LanveZa.InfoPool
{
    /// <summary>
    /// 登録済みNASの一覧(シリアル番号 → NAS)
    /// </summary>
    [DataContract]
    public class NASPool
    {
        [DataMember]
        public Dictionary<string, NAS> Data = new Dictionary<string, NAS>();

        public NAS Find(string serial)
        {
            NAS nas;
            // Gives null rather than throwing for an unknown serial. A null serial throws from
            // TryGetValue.
            return Data.TryGetValue(serial, out nas) ? nas : null;
        }

        public NAS FindByHostName(string hostName)
        {
            // Scans every entry and returns the first whose hostName matches, or null if none
            // does.
            return Data.Values.FirstOrDefault(nas => nas.hostName == hostName);
        }

        // 同じシリアル番号のNASは置き換える
        public void Add(NAS nas)
        {
            Data[nas.GetUniqueKey] = nas;
        }

        // 共有フォルダが無くなったNASは一覧から外す
        public bool RemoveFolder(string serial, string folderName)
        {
            var nas = Find(serial);
            // An unknown serial and a folder missing from the table both give false and change
            // nothing.
            if (nas == null || !nas.folderTable.Remove(folderName))
            {
                return false;
            }
            if (nas.folderTable.Count == 0)
            {
                Data.Remove(serial);
            }
            return true;
        }
    }
}
