/*
 * Describes the Auth.Login call: CommandBase names it from the namespace and class, sends
 * username, password and timeout under params, and reads sid and uid from result.
 */
using System;
using System.Runtime.Serialization.Json;
using Newtonsoft.Json;

namespace NASAPI.Auth
{
    public class Login : CommandBase<Login.Params, Login.Result, Object>
    {
        // Queryの中のparamsに対応する構造体
        public class Params
        {
            public string username { get; set; }
            public string password { get; set; }
            public int timeout { get; set; }
        }

        // Resultの中のresultに対応する構造体
        public class Result
        {
            public string sid { get; set; }
            public int uid { get; set; }
        }
    }
}
