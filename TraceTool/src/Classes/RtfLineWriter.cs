using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace CheckDbUpdate
{
    /// <summary>
    /// Collects output lines (RTF fragments) and hands the whole RTF document to its writer after
    /// each line; error lines show in red.
    /// </summary>
    public class RtfLineWriter
    {
        public delegate void WriteRtf(string rtf);

        public enum LineState
        {
            Normal,
            Error
        }

        private readonly WriteRtf writer;
        private readonly List<string> lines = new List<string>();

        public RtfLineWriter(WriteRtf writer)
        {
            this.writer = writer;
        }

        public void Write(string rtfLine)
        {
            Write(rtfLine, LineState.Normal);
        }

        public void Write(string rtfLine, LineState state)
        {
            string document;
            lock (lines)
            {
                lines.Add(state == LineState.Error ? @"\cf1 " + rtfLine + @"\cf0 " : rtfLine);
                document = @"{\rtf1\ansi\deff0{\fonttbl{\f0 Microsoft Sans Serif;}}{\colortbl ;\red192\green0\blue0;}\f0\fs17 "
                    + string.Join(@"\par ", lines) + @"\par }";
            }
            writer(document);
        }

        /// <summary>
        /// Text as RTF: backslashes and braces escaped, line breaks as \line, other than ASCII as \u.
        /// </summary>
        public static string Escape(string text)
        {
            if (text == null)
                return "";
            StringBuilder rtf = new StringBuilder(text.Length);
            foreach (char c in text.Replace("\r\n", "\n"))
            {
                if (c == '\\' || c == '{' || c == '}')
                    rtf.Append('\\').Append(c);
                else if (c == '\n')
                    rtf.Append(@"\line ");
                else if (c > 127)
                    rtf.Append(@"\u").Append((int)(short)c).Append('?');
                else
                    rtf.Append(c);
            }
            return rtf.ToString();
        }

        /// <summary>
        /// Scrolls the text box of the handle to its last line.
        /// </summary>
        public static void ScrollToBottom(IntPtr handle)
        {
            TextBoxBase textBox = Control.FromHandle(handle) as TextBoxBase;
            if (textBox == null)
                return;
            textBox.SelectionStart = textBox.TextLength;
            textBox.ScrollToCaret();
        }
    }
}
