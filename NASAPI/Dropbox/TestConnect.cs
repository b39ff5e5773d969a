/*
 * Defines the Dropbox.TestConnect call with sid and share_folder; the reply's is_available is an
 * int, so a missing key reads as 0 and FromJson still succeeds.
 */
using System;
using System.Runtime.Serialization.Json;
using Newtonsoft.Json;

namespace NASAPI.Dropbox
{
    public class TestConnect : CommandBase<TestConnect.Params, TestConnect.Result, Object>
    {
        // Queryの中のparamsに対応する構造体
        public class Params
        {
            public string sid { get; set; }
            public string share_folder { get; set; }
        }

        // Resultの中のresultに対応する構造体
        public class Result
        {
            public int is_available { get; set; }
        }
    }
}
