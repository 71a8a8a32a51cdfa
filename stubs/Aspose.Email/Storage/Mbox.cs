// Replacement (stand-in) for Aspose.Email, a commercial library not served here: namespace Aspose.Email.Storage.Mbox.
// Writes messages (MIME, through MimeKit) into an mbox file in the mboxrd form.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Aspose.Email.Storage.Mbox
{
    public abstract class MboxStorageWriter : IDisposable
    {
        internal Stream Stream;

        public abstract void WriteMessage(MailMessage message);

        public void Dispose()
        {
            if (Stream != null)
            {
                Stream.Dispose();
                Stream = null;
            }
        }
    }

    public class MboxrdStorageWriter : MboxStorageWriter
    {
        // Creates (or empties) the mbox file; the stream is this writer's own, so leaveOpen has nothing to keep open.
        public MboxrdStorageWriter(string fileName, bool leaveOpen)
        {
            Stream = File.Create(fileName);
        }

        // "From sender date" separator, the message with LF line ends and every ">*From " line quoted once more, a blank line.
        public override void WriteMessage(MailMessage message)
        {
            string text;
            using (MemoryStream mime = new MemoryStream())
            {
                message.ToMime().WriteTo(mime);
                text = Encoding.UTF8.GetString(mime.ToArray());
            }
            text = Regex.Replace(text.Replace("\r\n", "\n"), "^(>*From )", ">$1", RegexOptions.Multiline);
            if (!text.EndsWith("\n"))
            {
                text += "\n";
            }
            string sender = message.From == null || String.IsNullOrEmpty(message.From.Address) ? "MAILER-DAEMON" : message.From.Address;
            DateTime date = message.Date == DateTime.MinValue ? DateTime.Now : message.Date;
            date = date.ToUniversalTime();
            string separator = "From " + sender + " " + date.ToString("ddd MMM ", CultureInfo.InvariantCulture) + date.Day.ToString().PadLeft(2) + date.ToString(" HH:mm:ss yyyy", CultureInfo.InvariantCulture) + "\n";
            byte[] bytes = Encoding.UTF8.GetBytes(separator + text + "\n");
            Stream.Write(bytes, 0, bytes.Length);
        }
    }
}
