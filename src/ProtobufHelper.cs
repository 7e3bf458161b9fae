using System;
using System.IO;
using ProtoBuf;
using UnityEngine;

public static class ProtobufHelper
{
    /// <summary>
    /// Gives null (default) when the file is missing or cannot be read as T.
    /// </summary>
    public static T DeSerializeProto<T>(string path)
    {
        try
        {
            using (FileStream fs = File.OpenRead(path))
            {
                return Serializer.Deserialize<T>(fs);
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning("DeSerializeProto " + path + ": " + e.Message);
            return default(T);
        }
    }

    public static void SerializeToFile<T>(string path, T obj)
    {
        using (FileStream fs = File.Create(path))
        {
            Serializer.Serialize(fs, obj);
        }
    }
}
