/*
 * Models the parameterless GetPortalInfo call and the portal summary it returns. With the Generic
 * prefix stripped, the method goes out unprefixed and params serializes as an empty object.
 * Newtonsoft matches result keys to these properties by name, ignores unknown keys, and leaves
 * missing ones at their defaults.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;
using Newtonsoft.Json;

namespace NASAPI.Generic
{
    public class GetPortalInfo : CommandBase<GetPortalInfo.Params, GetPortalInfo.Result, Object>
    {
        // Queryの中のparamsに対応する構造体
        public class Params
        {
        }
		
		// Resultの中のresultに対応する構造体
		// interfaces
        public struct Interface
		{
            public string ethaddr { get; set; }
            public string ipaddr { get; set; }
            public string name { get; set; }
        }
		// disks
        public struct Disk
        {
            public List<string> status { get; set; }
            public List<string> usage { get; set; }
            /// <summary>
            /// Nullable, so a JSON null here deserializes instead of failing the whole reply.
            /// </summary>
            public double? used_percentage { get; set; }
            /// <summary>
            /// Typed Object, so a number, string or null is accepted and the runtime type varies
            /// with the reply.
            /// </summary>
            public Object total_size { get; set; }
            public long? used_size { get; set; }
            public string device_name { get; set; }
        }
		// webaxs
		public struct Webaxs
		{
            public string pelnotianas_name { get; set; }
            public Object external_port { get; set; }
            public string dns_hostname { get; set; }
        }
		// result
		public class Result
		{
			public List<Object> informations { get; set; }
			public string region_code { get; set; }
			public string workgroup { get; set; }
			public string cpu_status { get; set; }
            public List<Interface> interfaces { get; set; }
			public string series_name { get; set; }
			public string auth_method { get; set; }
			public List<Object> errors { get; set; }
			public string changelog { get; set; }
			public string fw_version_major { get; set; }
            public List<Disk> disks { get; set; }
            /// <summary>
            /// A struct, so webaxs is never null; when the key is absent its strings are simply
            /// null.
            /// </summary>
            public Webaxs webaxs { get; set; }
			public string product_name { get; set; }
			public int is_initial_setting_completed { get; set; }
			public string hostname { get; set; }
			public string fw_version_minor { get; set; }
			public string serial_number { get; set; }
			public Object bt_port { get; set; }
			public int isUpdateAvailable { get; set; }
		}
    }
}
