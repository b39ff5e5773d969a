/*
 * Describes the Share.GetList call: sid and an integer offset go out under params, and the reply
 * lists shares alongside count, length and offset. Each share nests a Service block of int flags
 * and an Attribute block of mostly nullable values. A JSON null under any non-nullable int, such
 * as hidden or a service flag, makes FromJson fail and Request return false.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;
using Newtonsoft.Json;

namespace NASAPI.Share
{
    /// <summary>
    /// The params type is named Param; only the generic argument ties it to query.params_, so the
    /// name never reaches the JSON.
    /// </summary>
    public class GetList : CommandBase<GetList.Param, GetList.Result, Object>
    {
        // Queryの中のparamsに対応する構造体
        public class Param
        {
            public string sid { get; set; }
            public int offset { get; set; }
        }

        // Resultの中のresultに対応する構造体
        public class Result
        {
            public class Service
            {
                public int ftp { get; set; }
                public int webaxs { get; set; }
                public int nfs { get; set; }
                public int dlna { get; set; }
                public int afp { get; set; }
                public int smb { get; set; }
                public int sftp { get; set; }
            }

            public class Attribute
            {
                public int hidden { get; set; }
                /// <summary>
                /// Nullable, so null or absence stays null, unlike hidden, which reads as 0.
                /// </summary>
                public int? terasearch { get; set; }
                public int? winbackup { get; set; }
                public int? restriction { get; set; }
                public int? offline_file_type { get; set; }
                public string backup_password { get; set; }
                public int? recycle_bin { get; set; }
                public int? writable { get; set; }
                public int? audit { get; set; }
                public int? splx { get; set; }
                public int? backup { get; set; }
            }
            public class Share
            {
                public int share_id { get; set; }
                public string name { get; set; }
                public Service service { get; set; }
                public Attribute attribute { get; set; }
                public string description { get; set; }
                public string device_name { get; set; }
                public string wbfs_service_name { get; set; }
                public string device_id { get; set; }
            }
            public int count { get; set; }
            public int length { get; set; }
            /// <summary>
            /// Null when the reply omits shares.
            /// </summary>
            public List<Share> shares { get; set; }
            public int offset { get; set; }
        }
    }
}
