/*
 * Saves and loads text or bytes under Application.persistentDataPath, by default Base64-encoding
 * the file name and, for text, the contents. A load must use the same flags as the matching save:
 * the name flag decides which path is read, and the data flag decides whether the text is decoded.
 * Save errors are logged rather than thrown. Missing or empty files load as null.
 */
using System;
using System.IO;
using UnityEngine;

namespace Lanlezo.Core
{
  public static class FileSaveUtil
  {
    public const bool DEFAULT_ENCODE_OPTION = true;
    
    public static void Save(string fileName, string data, bool useEncodeFileName = DEFAULT_ENCODE_OPTION, bool useEncodeData = DEFAULT_ENCODE_OPTION)
    {
      try
      {
        // Pass the same flag to Load, since a name such as "save" is stored on disk as "c2F2ZQ==".
        fileName = useEncodeFileName ? fileName.EncodeToBase64() : fileName;
        string path = Path.Combine(Application.persistentDataPath, fileName);

        if (useEncodeData)
          data = data.EncodeToBase64();

        DebugEx.Log("FileSaveUtil / Save(string) : " + fileName + " <- " + data);
          
        File.WriteAllText(path, data);
      }
      catch (Exception e)
      {
        // Any IO or encoding error, including a null name or null data, is logged here and not
        // rethrown, so callers are not told that the write failed.
        DebugEx.Error(e);
      }
    }

    public static void SaveBytes(string fileName, byte[] data, bool useEncodeFileName = DEFAULT_ENCODE_OPTION)
    {
      try
      {
        fileName = useEncodeFileName ? fileName.EncodeToBase64() : fileName;
        string path = Path.Combine(Application.persistentDataPath, fileName);

        // Only the log line shows the bytes as Base64; the file gets them raw.
        DebugEx.Log("FileSaveUtil / Save(bytes) : " + fileName + " <- " + Convert.ToBase64String(data));
          
        File.WriteAllBytes(path, data);
      }
      catch (Exception e)
      {
        DebugEx.Error(e);
      }
    }
    
    /// <summary>
    /// There is no try/catch here, so a read error, or stored text that is not valid Base64 when
    /// useEncodeData is true, throws to the caller.
    /// </summary>
    public static string Load(string fileName, bool useEncodeFileName = DEFAULT_ENCODE_OPTION, bool useEncodeData = DEFAULT_ENCODE_OPTION)
    {
      fileName = useEncodeFileName ? fileName.EncodeToBase64() : fileName;
      string path = Path.Combine(Application.persistentDataPath, fileName);

      if (File.Exists(path))
      {
        var data = File.ReadAllText(path);

        // Whitespace-only content counts as empty and returns null, the same result as a missing
        // file.
        if (string.IsNullOrWhiteSpace(data))
        {
          DebugEx.LogError("FileSaveUtil / Load : " + fileName + " : It have No Data");
          return null;
        }

        DebugEx.Log("FileSaveUtil / Load(string) : " + fileName + " -> " + data);

        return useEncodeData ? data.DecodeFromBase64() : data;
      }

      DebugEx.LogError("FileSaveUtil / Load : " + fileName + " : No Exist");
      return null;
    }

    public static byte[] LoadBytes(string fileName, bool useEncodeFileName = DEFAULT_ENCODE_OPTION)
    {
      fileName = useEncodeFileName ? fileName.EncodeToBase64() : fileName;
      string path = Path.Combine(Application.persistentDataPath, fileName);
      
      if (File.Exists(path))
      {
        var data = File.ReadAllBytes(path);

        // A zero-length file returns null, just like a missing one.
        if (data.Length == 0)
        {
          DebugEx.LogError("FileSaveUtil / Load : " + fileName + " : It have No Data");
          return null;
        }

        DebugEx.Log("FileSaveUtil / Load(bytes) : " + fileName + " -> " + Convert.ToBase64String(data));

        return data;
      }

      DebugEx.LogError("FileSaveUtil / Load : " + fileName + " : No Exist");
      return null;
    }
  }
}
