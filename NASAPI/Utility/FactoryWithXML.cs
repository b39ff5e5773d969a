/*
 * Loads and saves objects of any class with a parameterless constructor as DataContract XML, one
 * file per object. Load falls back to a new T when the file is absent, and Save creates the target
 * folder first.
 */
using System.IO;
using System.Runtime.Serialization;

namespace NASAPI.Utility
{
    // DataContract形式のXMLファイルへの保存と読み込み
    public static class FactoryWithXML<T> where T : class, new()
    {
        // ファイルが無ければ新しいTを返す
        public static T Load(string path)
        {
            if (!File.Exists(path))
            {
                return new T();
            }
            using (var stream = File.OpenRead(path))
            {
                // The file's root element must match T's contract, or ReadObject throws.
                return (T)new DataContractSerializer(typeof(T)).ReadObject(stream);
            }
        }

        // 保存先のフォルダが無ければ作成する
        public static void Save(string path, T value)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var stream = File.Create(path))
            {
                new DataContractSerializer(typeof(T)).WriteObject(stream, value);
            }
        }
    }
}
