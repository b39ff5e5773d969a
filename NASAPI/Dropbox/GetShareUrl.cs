/*
 * Defines the Dropbox.GetShareUrl call, sending sid, share_folder and file_path and expecting
 * share_url back; error data, when present, is read as a string rather than an object.
 */
using System;
using System.Runtime.Serialization.Json;
using Newtonsoft.Json;

namespace NASAPI.Dropbox
{
    public class GetShareUrl : CommandBase<GetShareUrl.Params, GetShareUrl.Result, String>
    {
        // Queryの中のparamsに対応する構造体
        public class Params
        {
            public string sid { get; set; }
            public string share_folder { get; set; }
            public string file_path { get; set; }
        }

        // Resultの中のresultに対応する構造体
        public class Result
        {
            public string share_url { get; set; }
        }
    }
}
