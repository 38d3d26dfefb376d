/*
 * Adds string extensions that round-trip text through Base64 via its UTF-8 bytes; FileSaveUtil
 * uses them for file names and contents.
 */
using System;
using System.Text;

namespace Lanlezo.Core
{
#region TypeExtension

  public static class ExtensionMethod
  {
    public static string EncodeToBase64(this string txt)
    {
      return Convert.ToBase64String(Encoding.UTF8.GetBytes(txt));
    }

    public static string DecodeFromBase64(this string base64)
    {
      return Encoding.UTF8.GetString(Convert.FromBase64String(base64));
    }
  }

#endregion
}
