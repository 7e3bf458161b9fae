/*
 * Static helpers used across the game. The two decompression methods write the raw bytes through
 * CopyStream into a zlib ZOutputStream that wraps a memory stream, which inflates them. The
 * inflated bytes are then read back as UTF-8 text or as a protobuf message.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Text;
using ProtoBuf;
using System.Runtime.CompilerServices;
using zlib;

public static class GameUtil
{
    /// <summary>
    /// Destroy is deferred until the end of the frame, so childCount stays constant during the loop
    /// and every child is reached.
    /// </summary>
    public static void DestoryAllChildren(Transform parent)
    {
        for (var i = 0; i < parent.childCount; i++)
        {
            UnityEngine.Object.Destroy(parent.GetChild(i).gameObject);
        }
    }

    public static void OpenStore()
    {
        // The market scheme opens this app's listing in the Android store by its application
        // identifier.
        Application.OpenURL("market://details?id=" + Application.identifier);
    }

    /// <summary>
    /// Scores of up to four digits are returned unchanged. Longer ones are truncated to two
    /// decimals and given a suffix: 12345 becomes "12.34K" and 1234567 becomes "1.23M".
    /// </summary>
    public static string GetScoreString(long score)
    {
        string str = String.Empty;
        var scs = score.ToString();
        if (scs.Length > 12)
        {
            str = "T";
            scs = scs.Substring(0, scs.Length - 10);
        }
        else if (scs.Length > 9)
        {
            str = "G";
            scs = scs.Substring(0, scs.Length - 7);
        }
        else if (scs.Length > 6)
        {
            str = "M";
            scs = scs.Substring(0, scs.Length - 4);
        }
        else if (scs.Length > 4)
        {
            str = "K";
            scs = scs.Substring(0, scs.Length - 1);
        }
        else
        {
            return scs;
        }

        return scs.Substring(0, scs.Length - 2) + "." + scs.Substring(scs.Length - 2) + str;
    }

    public static void ShiftList<T>(List<T> list)
    {
        // Lists with zero or one element are left as they are.
        if (list.Count <= 1)
        {
            return;
        }

        // Rotates the list right by one place, so [a,b,c] becomes [c,a,b].
        var last = list[list.Count - 1];
        for (var i = list.Count - 1; i > 0; i--)
        {
            list[i] = list[i - 1];
        }
        list[0] = last;
    }

    public static readonly System.Random Random = new System.Random();

    public static string Decompress(byte[] bytes)
    {
        using (MemoryStream ms = new MemoryStream(bytes))
        {
            using (MemoryStream outStream = new MemoryStream())
            {
                using (ZOutputStream outZStream = new ZOutputStream(outStream))
                {
                    CopyStream(ms, outZStream);
                    outStream.Position = 0;
                    return System.Text.Encoding.UTF8.GetString(outStream.ToArray());
                }
            }
        }
    }

    /// <summary>
    /// The default totalLength of -1 copies until Read returns 0. A positive totalLength caps each
    /// read, so 4500 is copied as reads of 2000, 2000 and 500, and the loop stops when the count
    /// reaches zero.
    /// </summary>
    public static void CopyStream(System.IO.Stream input, System.IO.Stream output, int totalLength = -1)
    {
        byte[] buffer = new byte[2000];
        int len;

        int dataLen = 2000;
        if (totalLength > 0)
        {
            dataLen = totalLength > dataLen ? dataLen : totalLength;
        }

        while ((len = input.Read(buffer, 0, dataLen)) > 0)
        {
            output.Write(buffer, 0, len);
            if (totalLength > 0)
            {
                totalLength -= len;
            }

            dataLen = 2000;
            if (totalLength > 0)
            {
                dataLen = totalLength > dataLen ? dataLen : totalLength;
            }
            else if (totalLength == 0)
            {
                break;
            }
        }
        // Flush pushes out output still held by a wrapping stream such as ZOutputStream.
        output.Flush();
    }

    public static void Assert(bool condition, string msg)
    {
        // Throws only in development builds; in release builds a false condition is ignored.
        if (UnityEngine.Debug.isDebugBuild && !condition) throw new Exception(msg);
    }

    /// <summary>
    /// A failure inside Serializer.Deserialize is caught and only its stack trace is logged, so the
    /// caller gets default(T), which is null for reference types.
    /// </summary>
    public static T DeserializeFromZip<T>(byte[] bytes) where T : IExtensible
    {
        T data = default(T);
        MemoryStream ms = new MemoryStream(bytes);
        MemoryStream outStream = new MemoryStream();
        ZOutputStream outZStream = new ZOutputStream(outStream);
        CopyStream(ms, outZStream);
        try
        {
            outStream.Position = 0;
            data = Serializer.Deserialize<T>(outStream);
        }
        catch (Exception e)
        {
            Debug.Log(e.StackTrace);
        }
        finally
        {
            ms.Close();
            outZStream.Close();
            outStream.Close();
        }
        return data;
    }
}
