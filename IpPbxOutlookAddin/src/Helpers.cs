using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Outlook;

namespace IpPbxOutlookAddin
{
    /// <summary>
    /// Holds an object of the e-mail client for a using block and releases its COM reference at the end; Inner is
    /// the object, Unassigned tells that there is none.
    /// </summary>
    public sealed class DisposableCom<T> : IDisposable where T : class
    {
        public DisposableCom(T inner)
        {
            Inner = inner;
        }

        public T Inner { get; private set; }

        public bool Unassigned => Inner == null;

        public void Dispose()
        {
            MultiTool.ReleaseComObject(Inner);
            Inner = null;
        }
    }

    /// <summary>
    /// Small helpers of the add-in: decoding of mail header words, the application icons, and releasing the COM
    /// reference of an object of the e-mail client.
    /// </summary>
    public static class MultiTool
    {
        private static readonly Regex EncodedWord = new Regex(@"=\?([^?]+)\?([BbQq])\?([^?]*)\?=");

        /// <summary>
        /// Decodes the encoded words of a header value (RFC 2047, "=?utf-8?B?SsO2cmc=?=" is "Jörg"); other text
        /// stays as it is, and the blanks between two encoded words are dropped.
        /// </summary>
        public static string DecodeMailHeaderString(string value)
        {
            if (string.IsNullOrEmpty(value)) return value ?? string.Empty;
            string joined = Regex.Replace(value, @"(\?=)\s+(=\?)", "$1$2");
            return EncodedWord.Replace(joined, m =>
            {
                try
                {
                    Encoding encoding = Encoding.GetEncoding(m.Groups[1].Value.Split('*')[0]);
                    byte[] bytes = char.ToUpperInvariant(m.Groups[2].Value[0]) == 'B'
                        ? Convert.FromBase64String(m.Groups[3].Value)
                        : DecodeQ(m.Groups[3].Value);
                    return encoding.GetString(bytes);
                }
                catch (ArgumentException) { return m.Value; }
                catch (FormatException) { return m.Value; }
            });
        }

        private static byte[] DecodeQ(string text)
        {
            var bytes = new System.Collections.Generic.List<byte>();
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '_') bytes.Add((byte)' ');
                else if (text[i] == '=' && i + 2 < text.Length)
                {
                    bytes.Add(Convert.ToByte(text.Substring(i + 1, 2), 16));
                    i += 2;
                }
                else bytes.Add((byte)text[i]);
            }
            return bytes.ToArray();
        }

        /// <summary>Releases the COM reference of an object of the host; a managed object is left as it is.</summary>
        public static void ReleaseComObject(object o)
        {
            if (o != null && Marshal.IsComObject(o)) Marshal.ReleaseComObject(o);
        }

        // The icons of the ribbon and command bar buttons (blank placeholders: the images are not in the code).
        public static Image SmallApplicationIcon => Blank(16);
        public static Image SmallApplicationIcon2007 => Blank(16);
        public static Image ApplicationIcon => Blank(32);
        public static Image ApplicationIcon2007 => Blank(32);

        private static Image Blank(int size) => new Bitmap(size, size);
    }

    /// <summary>Names the type of an object of the e-mail client, for traces.</summary>
    public static class ComTypeInformation
    {
        public static string GetTypeName(object o)
        {
            if (o == null) return "null";
            if (!Marshal.IsComObject(o)) return o.GetType().FullName;
            try
            {
                return Microsoft.VisualBasic.Information.TypeName(o);
            }
            catch (System.Exception)
            {
                return o.GetType().FullName;
            }
        }
    }

    /// <summary>A folder shown in the name resolution page's tree: its IDs, its kind and its path from the root.</summary>
    public class OutlookFolderWrapper
    {
        public OutlookFolderWrapper(string entryIdFolder, string entryIdStore, OlItemType itemType, string pathFromRoot)
        {
            EntryIdFolder = entryIdFolder;
            EntryIdStore = entryIdStore;
            ItemType = itemType;
            PathFromRoot = pathFromRoot;
        }

        public string EntryIdFolder { get; }
        public string EntryIdStore { get; }
        public OlItemType ItemType { get; }
        public string PathFromRoot { get; }
    }

    /// <summary>An option page of the add-in: its caption, whether it was shown, and taking its values into the options.</summary>
    public interface IOutlookAddinPropertyPage
    {
        string PageCaption { get; }
        bool Rendered { get; set; }
        void UpdateSettings();
    }
}
