/*
 * Holds one NAS's host name, serial number and two string maps for DataContract serialization;
 * GetUniqueKey returns serialNumber and is not serialized.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using Newtonsoft.Json;

namespace NASAPI
{
    [DataContract]
    public class NAS
    {
        public string GetUniqueKey { get { return serialNumber; } }
        
        /// <summary>
        /// DataContractSerializer runs no field initializers, so absent members deserialize as
        /// null.
        /// </summary>
        [DataMember]
		public string hostName = "";
        [DataMember]
        public string serialNumber = "";
        [DataMember]
        public Dictionary<string, string> folderTable = new Dictionary<string, string>();
        [DataMember]
        public Dictionary<string, string> userInfoTable = new Dictionary<string, string>();
    }
}
