// Replacement (stand-in) for Aspose.Email, a commercial library not served here: namespace Aspose.Email.Calendar.
// An appointment read from iCalendar (RFC 5545) text and written back as a meeting request; the iCalendar
// text is read and written by hand (the served iCalendar library does not restore for net48).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Aspose.Email.Calendar
{
    public enum AppointmentSaveFormat
    {
        Ics,
        Msg
    }

    public class Appointment
    {
        /// <summary>
        /// These are internal fields in this stub, so code outside the assembly cannot read or set
        /// them, unlike Aspose.Email, whose Appointment exposes Summary, Location, Description,
        /// StartDate, EndDate, Organizer and Attendees as public properties.
        /// </summary>
        internal string Summary;
        internal string Location;
        internal string Description;
        internal DateTime StartDate;
        internal DateTime EndDate;
        internal MailAddress Organizer;
        internal MailAddressCollection Attendees = new MailAddressCollection();

        public static Appointment Load(Stream stream)
        {
            using (StreamReader reader = new StreamReader(stream))
            {
                return Parse(reader.ReadToEnd());
            }
        }

        // Reads the first VEVENT; iCalendar data without one (e.g. a lone VTIMEZONE) is not an appointment.
        internal static Appointment Parse(string text)
        {
            Appointment appointment = null;
            string unfolded = text.Replace("\r\n", "\n").Replace("\r", "\n").Replace("\n ", "").Replace("\n\t", "");
            foreach (string line in unfolded.Split('\n'))
            {
                int colon = line.IndexOf(':');
                if (colon < 0)
                {
                    continue;
                }
                string[] head = line.Substring(0, colon).Split(';');
                string name = head[0].ToUpperInvariant();
                string value = line.Substring(colon + 1);
                if (name == "BEGIN" && value.Trim().ToUpperInvariant() == "VEVENT" && appointment == null)
                {
                    appointment = new Appointment();
                    continue;
                }
                if (appointment == null)
                {
                    continue;
                }
                if (name == "END" && value.Trim().ToUpperInvariant() == "VEVENT")
                {
                    return appointment;
                }
                switch (name)
                {
                    case "SUMMARY": appointment.Summary = Unescape(value); break;
                    case "LOCATION": appointment.Location = Unescape(value); break;
                    case "DESCRIPTION": appointment.Description = Unescape(value); break;
                    case "DTSTART": appointment.StartDate = ParseDate(value); break;
                    case "DTEND": appointment.EndDate = ParseDate(value); break;
                    case "ORGANIZER": appointment.Organizer = ParseAddress(head, value); break;
                    case "ATTENDEE": appointment.Attendees.Add(ParseAddress(head, value)); break;
                }
            }
            throw new FormatException("The iCalendar data holds no complete VEVENT.");
        }

        public AlternateView RequestApointment()
        {
            return new AlternateView(Write("REQUEST", Summary, Location, Description, StartDate, EndDate, Organizer, Attendees, -1), "text/calendar; method=REQUEST; charset=utf-8");
        }

        static DateTime ParseDate(string value)
        {
            value = value.Trim();
            if (value.EndsWith("Z"))
            {
                return DateTime.ParseExact(value, "yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal).ToLocalTime();
            }
            return DateTime.ParseExact(value, new[] { "yyyyMMdd'T'HHmmss", "yyyyMMdd" }, CultureInfo.InvariantCulture, DateTimeStyles.None);
        }

        static MailAddress ParseAddress(string[] head, string value)
        {
            string displayName = "";
            foreach (string parameter in head)
            {
                if (parameter.StartsWith("CN=", StringComparison.OrdinalIgnoreCase))
                {
                    displayName = parameter.Substring(3).Trim('"');
                }
            }
            string address = value.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase) ? value.Substring(7) : value;
            return new MailAddress(address, displayName);
        }

        static string Unescape(string value)
        {
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] == '\\' && i + 1 < value.Length)
                {
                    i++;
                    text.Append(value[i] == 'n' || value[i] == 'N' ? '\n' : value[i]);
                }
                else
                {
                    text.Append(value[i]);
                }
            }
            return text.ToString();
        }

        static string Escape(string value)
        {
            return (value ?? "").Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,").Replace("\r\n", "\\n").Replace("\n", "\\n");
        }

        static string FormatDate(DateTime date)
        {
            return date.ToUniversalTime().ToString("yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture);
        }

        // Folds a content line at 75 characters (RFC 5545 3.1).
        static void AppendLine(StringBuilder ics, string line)
        {
            while (line.Length > 75)
            {
                ics.Append(line, 0, 75).Append("\r\n ");
                line = line.Substring(75);
            }
            ics.Append(line).Append("\r\n");
        }

        static string FormatAddress(string property, MailAddress address)
        {
            string name = String.IsNullOrEmpty(address.DisplayName) ? "" : ";CN=\"" + address.DisplayName.Replace("\"", "") + "\"";
            return property + name + ":mailto:" + address.Address;
        }

        // One VCALENDAR with one VEVENT; reminderMinutes < 0 writes no alarm.
        internal static string Write(string method, string summary, string location, string description, DateTime start, DateTime end,
            MailAddress organizer, IEnumerable<MailAddress> attendees, int reminderMinutes)
        {
            StringBuilder ics = new StringBuilder();
            AppendLine(ics, "BEGIN:VCALENDAR");
            AppendLine(ics, "VERSION:2.0");
            AppendLine(ics, "PRODID:-//OLMConverter//Aspose.Email stand-in//EN");
            AppendLine(ics, "METHOD:" + method);
            AppendLine(ics, "BEGIN:VEVENT");
            AppendLine(ics, "UID:" + Guid.NewGuid().ToString());
            AppendLine(ics, "DTSTAMP:" + FormatDate(DateTime.Now));
            if (start != DateTime.MinValue)
            {
                AppendLine(ics, "DTSTART:" + FormatDate(start));
            }
            if (end != DateTime.MinValue)
            {
                AppendLine(ics, "DTEND:" + FormatDate(end));
            }
            AppendLine(ics, "SUMMARY:" + Escape(summary));
            if (!String.IsNullOrEmpty(location))
            {
                AppendLine(ics, "LOCATION:" + Escape(location));
            }
            if (!String.IsNullOrEmpty(description))
            {
                AppendLine(ics, "DESCRIPTION:" + Escape(description));
            }
            if (organizer != null)
            {
                AppendLine(ics, FormatAddress("ORGANIZER", organizer));
            }
            foreach (MailAddress attendee in attendees)
            {
                AppendLine(ics, FormatAddress("ATTENDEE;ROLE=REQ-PARTICIPANT", attendee));
            }
            if (reminderMinutes >= 0)
            {
                AppendLine(ics, "BEGIN:VALARM");
                AppendLine(ics, "ACTION:DISPLAY");
                AppendLine(ics, "DESCRIPTION:Reminder");
                AppendLine(ics, "TRIGGER:-PT" + reminderMinutes + "M");
                AppendLine(ics, "END:VALARM");
            }
            AppendLine(ics, "END:VEVENT");
            AppendLine(ics, "END:VCALENDAR");
            return ics.ToString();
        }
    }
}
