/*
 * Builds a plain-text summary of a message's appointment fields and shows it in the form's browser
 * control. fillAppointment reads the appointment data from the message header. It appends a titled
 * entry for each populated calendar field in a fixed order, writes the text to a file in a
 * subfolder of tempPath and then points webBrowser2 at that file. It depends on the form's
 * tempPath, itemReader and webBrowser2 members and on the Constants titles. Each call overwrites
 * the same file, so only the most recent appointment stays on disk.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Net.Security;
using System.IO;
using System.Security.Principal;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Management;

namespace GardaBex
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// NoInlining stops the JIT from folding this method into its callers, so it keeps its own
        /// frame in stack traces.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void fillAppointment(clsMessageHeader emsg)
        {
            // When the header has no appointment data, the method does nothing: no file is written
            // and the browser keeps whatever it showed before.
            AppointmentInfoData appointInfo;
            appointInfo = emsg.appointmentInfoData;
            // Each section adds the title, the value and Constants.LineBreak, then AppendLine adds
            // Environment.NewLine, so every entry ends with both separators.
            StringBuilder appoint = new StringBuilder();
            // strTemp is reused by every section and is reset to that section's title before its
            // value is added.
            string strTemp = "";
            if (appointInfo != null)
            {
                // Most sections follow the same two-step pattern: a null value skips the section,
                // and so does an empty one, because the title is only appended together with a
                // value. For example, an organizer of "" adds nothing, while "X" adds
                // Title_Organizer + "X" + LineBreak + newline.
                if (appointInfo.InvitationsHaveBeenSent != null)
                {

                    strTemp = Constants.Title_InvitationsHaveBeenSent;
                    if (!string.IsNullOrEmpty(appointInfo.InvitationsHaveBeenSent))
                    {
                        strTemp = strTemp + appointInfo.InvitationsHaveBeenSent + Constants.LineBreak;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }

                }
                // The attendee list is the one field whose inner check tests only for null, not
                // for empty.
                if (appointInfo.OPFCalendarEventCopyAttendeeList != null)
                {
                    strTemp = Constants.Title_Attendees;
                    // Because this check repeats the outer null test, an empty attendee list still
                    // goes to RemoveSpecialCharacters, and whatever that returns is appended under
                    // the attendees title.
                    if (appointInfo.OPFCalendarEventCopyAttendeeList != null)
                    {
                        // Attendees are the only field passed through
                        // itemReader.RemoveSpecialCharacters; the organizer and location below are
                        // appended exactly as stored.
                        strTemp = strTemp + itemReader.RemoveSpecialCharacters(appointInfo.OPFCalendarEventCopyAttendeeList) + Constants.LineBreak;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }
                }
                if (appointInfo.OPFCalendarEventCopyOrganizer != null)
                {
                    strTemp = Constants.Title_Organizer;
                    if (!string.IsNullOrEmpty(appointInfo.OPFCalendarEventCopyOrganizer))
                    {
                        strTemp = strTemp + appointInfo.OPFCalendarEventCopyOrganizer + Constants.LineBreak;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }
                }
                if (appointInfo.OPFCalendarEventCopyLocation != null)
                {
                    strTemp = Constants.Title_Location;
                    if (!string.IsNullOrEmpty(appointInfo.OPFCalendarEventCopyLocation))
                    {
                        strTemp = strTemp + appointInfo.OPFCalendarEventCopyLocation + Constants.LineBreak;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }
                }
                // The remaining plain fields follow the same null and empty rule, and they appear
                // in the output in the order the checks are written.
                if (appointInfo.OPFCalendarEventAllowNewTimeProposal != null)
                {
                    strTemp = Constants.Title_NewTimeProposal;
                    if (!string.IsNullOrEmpty(appointInfo.OPFCalendarEventAllowNewTimeProposal))
                    {
                        strTemp = strTemp + appointInfo.OPFCalendarEventAllowNewTimeProposal + Constants.LineBreak;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }
                }
                if (appointInfo.OPFCalendarEventCopyDismissTime != null)
                {
                    strTemp = Constants.Title_CalendarEventCopyDismissTime;
                    if (!string.IsNullOrEmpty(appointInfo.OPFCalendarEventCopyDismissTime))
                    {
                        strTemp = strTemp + appointInfo.OPFCalendarEventCopyDismissTime + Constants.LineBreak;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }
                }
                if (appointInfo.OPFCalendarEventCopyEndTime != null)
                {
                    strTemp = Constants.Title_CalendarEventEndTime;
                    if (!string.IsNullOrEmpty(appointInfo.OPFCalendarEventCopyEndTime))
                    {
                        strTemp = strTemp + appointInfo.OPFCalendarEventCopyEndTime + Constants.LineBreak;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }
                }
                if (appointInfo.OPFCalendarEventCopyEndTimeZone != null)
                {
                    strTemp = Constants.Title_CalendarEventEndTimeZone;
                    if (!string.IsNullOrEmpty(appointInfo.OPFCalendarEventCopyEndTimeZone))
                    {
                        strTemp = strTemp + appointInfo.OPFCalendarEventCopyEndTimeZone + Constants.LineBreak;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }
                }
                if (appointInfo.OPFCalendarEventCopyFreeBusyStatus != null)
                {
                    strTemp = Constants.Title_CalendarEventFreeBusyStatus;
                    if (!string.IsNullOrEmpty(appointInfo.OPFCalendarEventCopyFreeBusyStatus))
                    {
                        strTemp = strTemp + appointInfo.OPFCalendarEventCopyFreeBusyStatus + Constants.LineBreak;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }
                }
                if (appointInfo.OPFCalendarEventCopyModDate != null)
                {
                    strTemp = Constants.Title_Calendar_ModifyDate;
                    if (!string.IsNullOrEmpty(appointInfo.OPFCalendarEventCopyModDate))
                    {
                        strTemp = strTemp + appointInfo.OPFCalendarEventCopyModDate + Constants.LineBreak;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }
                }
                // The reminder delta is appended as its raw string, with no unit conversion.
                if (appointInfo.OPFCalendarEventCopyReminderDelta != null)
                {
                    strTemp = Constants.Title_Calendar_ReminderDelta;
                    if (!string.IsNullOrEmpty(appointInfo.OPFCalendarEventCopyReminderDelta))
                    {
                        strTemp = strTemp + appointInfo.OPFCalendarEventCopyReminderDelta + Constants.LineBreak;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }
                }
                // The start time comes after the end time, dismiss time and modification date,
                // because output order follows the order of these checks.
                if (appointInfo.OPFCalendarEventCopyStartTime != null)
                {
                    strTemp = Constants.Title_Calendar_StartTime;
                    if (!string.IsNullOrEmpty(appointInfo.OPFCalendarEventCopyStartTime))
                    {
                        strTemp = strTemp + appointInfo.OPFCalendarEventCopyStartTime + Constants.LineBreak;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }
                }
                if (appointInfo.OPFCalendarEventCopyReminderTime != null)
                {
                    strTemp = Constants.Title_Calendar_ReminderTime;
                    if (!string.IsNullOrEmpty(appointInfo.OPFCalendarEventCopyReminderTime))
                    {
                        strTemp = strTemp + appointInfo.OPFCalendarEventCopyReminderTime + Constants.LineBreak;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }
                }
                if (appointInfo.OPFCalendarEventCopySummary != null)
                {
                    strTemp = Constants.Title_Summary;
                    if (!string.IsNullOrEmpty(appointInfo.OPFCalendarEventCopySummary))
                    {
                        strTemp = strTemp + appointInfo.OPFCalendarEventCopySummary + Constants.LineBreak;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }
                }
                if (appointInfo.OPFCalendarEventCopyTravelTime != null)
                {
                    strTemp = Constants.Title_Calendar_TravelTime;
                    if (!string.IsNullOrEmpty(appointInfo.OPFCalendarEventCopyTravelTime))
                    {
                        strTemp = strTemp + appointInfo.OPFCalendarEventCopyTravelTime + Constants.LineBreak;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }
                }
                if (appointInfo.OPFCalendarEventGetAcceptStatus != null)
                {
                    strTemp = Constants.Title_Calendar_GetAcceptStatus;
                    if (!string.IsNullOrEmpty(appointInfo.OPFCalendarEventGetAcceptStatus))
                    {
                        strTemp = strTemp + appointInfo.OPFCalendarEventGetAcceptStatus + Constants.LineBreak;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }
                }
                // The HTML description takes precedence: the plain description is read only when
                // the HTML one is null. An HTML description that is empty but not null blocks the
                // plain fallback, so no description appears at all.
                if (appointInfo.OPFCalendarEventCopyDescription != null)
                {
                    strTemp = Constants.Title_Calendar_Description;
                    if (!string.IsNullOrEmpty(appointInfo.OPFCalendarEventCopyDescription))
                    {
                        // The HTML body is converted to text by itemReader.ConvertHtmlToText
                        // before it is appended, so the preview carries no markup.
                        strTemp = strTemp + itemReader.ConvertHtmlToText(appointInfo.OPFCalendarEventCopyDescription) + Constants.LineBreak;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }
                }
                else if (appointInfo.OPFCalendarEventCopyDescriptionPlain != null)
                {
                    // The fallback uses the same title as the HTML branch, so the reader sees one
                    // description heading whichever source supplied it.
                    strTemp = Constants.Title_Calendar_Description;
                    if (!string.IsNullOrEmpty(appointInfo.OPFCalendarEventCopyDescriptionPlain))
                    {
                        strTemp = strTemp + appointInfo.OPFCalendarEventCopyDescriptionPlain + Constants.LineBreak;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }
                }
                // The start time zone data is appended raw, so any line breaks inside it are
                // copied into the preview as they are.
                if (appointInfo.OPFCalendarEventGetStartTimeZoneICSData != null)
                {
                    strTemp = Constants.Title_OPFCalendarEventGetStartTimeZoneICSData;
                    if (!string.IsNullOrEmpty(appointInfo.OPFCalendarEventGetStartTimeZoneICSData))
                    {
                        strTemp = strTemp + appointInfo.OPFCalendarEventGetStartTimeZoneICSData + Constants.LineBreak;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }
                }

                string pathCalendarTemp;
                // A trailing separator is appended so the file name below can be joined by plain
                // string concatenation.
                pathCalendarTemp = Path.Combine(tempPath, Constants.TempFolderForAppointment) + Path.DirectorySeparatorChar;
                // CreateDirectory does nothing if the folder already exists. It is needed because
                // StreamWriter does not create missing folders and would throw.
                Directory.CreateDirectory(pathCalendarTemp);

                // The file name is fixed, so each appointment preview replaces the previous one.
                string pathtoBodyFile = pathCalendarTemp + "myemail.txt";

                // This StreamWriter constructor truncates an existing file and writes UTF-8, which
                // matches the text built above.
                StreamWriter outputFile = new StreamWriter(pathtoBodyFile);
                outputFile.Write(appoint.ToString());


                // Closing flushes the buffered text and releases the file handle before the
                // browser opens the file. Without it the browser could read a partial or empty
                // file.
                outputFile.Close();

                // The existence check guards the navigation step, so the browser is only pointed
                // at a file that was actually created.
                if (File.Exists(pathtoBodyFile))
                {
                    // new Uri needs an absolute path here and turns it into a file URI. A relative
                    // tempPath would make the constructor throw UriFormatException. The browser
                    // shows the .txt content as plain text.
                    webBrowser2.Url = new Uri(pathtoBodyFile);
                }



            }
        }
    }
}
