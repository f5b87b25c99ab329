/*
 * Offers two byte helpers: GetStr decodes bytes as UTF-7, and ReadFully copies a whole stream into
 * a byte array.
 */
using System;
using System.Text;
using System.IO;

namespace SiServCore.Helpers
{
  public class Util
  {
    public static String GetStr(byte[] byteArray)
    {
      String stringData = System.Text.Encoding.UTF7.GetString(byteArray);

      return stringData;
    }
    public static byte[] ReadFully(Stream input)
    {
      byte[] buffer = new byte[16 * 1024];
      using (MemoryStream ms = new MemoryStream())
      {
        int read;
        // Reads 16 KB chunks until Read returns 0, the end of the stream.
        while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
        {
          ms.Write(buffer, 0, read);
        }
        return ms.ToArray();
      }
    }
  }
}
