// Stand-in for the LumiSoft.Net MIME classes that OLMItemReader.WriteMimeHeaders uses (Mime, MimeEntity,
// AddressList, MailboxAddress): they hold the header values and Mime.ToFile writes them as an RFC 822 header
// block (RFC 2047 for non-ASCII text) through MimeKit.
using System;
using System.Collections.Generic;

namespace LumiSoft.Net.Mime
{
    public class MailboxAddress
    {
        public MailboxAddress(string displayName, string emailAddress)
        {
            DisplayName = displayName;
            EmailAddress = emailAddress;
        }

        public string DisplayName { get; private set; }
        public string EmailAddress { get; private set; }
    }

    public class AddressList : List<MailboxAddress>
    {
    }

    public class MimeEntity
    {
        public AddressList From { get; set; }
        public AddressList To { get; set; }
        public AddressList Cc { get; set; }
        public AddressList Bcc { get; set; }
        public DateTime Date { get; set; }
        public string Subject { get; set; }
    }

    public class Mime
    {
        private readonly MimeEntity mainEntity = new MimeEntity();

        public MimeEntity MainEntity
        {
            get { return mainEntity; }
        }

        public void ToFile(string fileName)
        {
            MimeKit.MimeMessage message = new MimeKit.MimeMessage();
            message.Headers.Remove(MimeKit.HeaderId.Date);
            message.Headers.Remove(MimeKit.HeaderId.MessageId);
            AddAddresses(message.From, mainEntity.From);
            AddAddresses(message.To, mainEntity.To);
            AddAddresses(message.Cc, mainEntity.Cc);
            AddAddresses(message.Bcc, mainEntity.Bcc);
            if (mainEntity.Date != DateTime.MinValue)
            {
                message.Date = mainEntity.Date;
            }
            if (mainEntity.Subject != null)
            {
                message.Subject = mainEntity.Subject;
            }
            message.WriteTo(fileName);
        }

        private static void AddAddresses(MimeKit.InternetAddressList target, AddressList source)
        {
            if (source == null)
            {
                return;
            }
            foreach (MailboxAddress address in source)
            {
                try
                {
                    target.Add(new MimeKit.MailboxAddress(address.DisplayName, address.EmailAddress ?? ""));
                }
                catch (Exception)
                {
                    // An address MimeKit cannot hold is left out, as the reader leaves out what it cannot read.
                }
            }
        }
    }
}
