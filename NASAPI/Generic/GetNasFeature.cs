/*
 * Sends a key under params as the bare GetNasFeature method; result is typed Object, so any
 * non-null JSON result counts as success.
 */
using System;
using System.Runtime.Serialization.Json;
using Newtonsoft.Json;

namespace NASAPI.Generic
{
    public class GetNasFeature : CommandBase<GetNasFeature.Params, Object, Object>
    {
        // Queryの中のparamsに対応する構造体
        public class Params
        {
            public string key { get; set; }
        }

        // Resultの中のresultに対応する構造体
        public class Result
        {
        }
    }
}
