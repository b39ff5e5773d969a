/*
 * Keeps the shared-link history as (file path, link) pairs in a serialisable list. Add appends, so
 * the oldest pair stays first and repeated pairs are kept.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LanveZa.InfoPool
{
    /// <summary>
    /// 共有リンクの履歴(ファイルパス, リンク)、古い順
    /// </summary>
    [DataContract]
    public class SharedLinkPool
    {
        [DataMember]
        public List<Tuple<string, string>> Data = new List<Tuple<string, string>>();

        public void Add(string filePath, string link)
        {
            Data.Add(Tuple.Create(filePath, link));
        }
    }
}
