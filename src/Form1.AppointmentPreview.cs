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
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void fillAppointment(clsMessageHeader emsg)
        {
            AppointmentInfoData appointInfo;
            appointInfo = emsg.appointmentInfoData;
            StringBuilder appoint = new StringBuilder();
            string strTemp = "";
            if (appointInfo != null)
            {
                if (appointInfo.InvitationsHaveBeenSent != null)
                {

                    strTemp = Constants.Title_InvitationsHaveBeenSent;
                    if (!string.IsNullOrEmpty(appointInfo.InvitationsHaveBeenSent))
                    {
                        strTemp = strTemp + appointInfo.InvitationsHaveBeenSent + Constants.Chars8;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }

                }
                if (appointInfo.OPFCalendarEventCopyAttendeeList != null)
                {
                    strTemp = Constants.Title_Attendees;
                    if (appointInfo.OPFCalendarEventCopyAttendeeList != null)
                    {
                        strTemp = strTemp + itemReader.RemoveSpecialCharacters(appointInfo.OPFCalendarEventCopyAttendeeList) + Constants.Chars8;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }
                }
                if (appointInfo.OPFCalendarEventCopyOrganizer != null)
                {
                    strTemp = Constants.Title_Organizer;
                    if (!string.IsNullOrEmpty(appointInfo.OPFCalendarEventCopyOrganizer))
                    {
                        strTemp = strTemp + appointInfo.OPFCalendarEventCopyOrganizer + Constants.Chars8;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }
                }
                if (appointInfo.OPFCalendarEventCopyLocation != null)
                {
                    strTemp = Constants.Title_Location;
                    if (!string.IsNullOrEmpty(appointInfo.OPFCalendarEventCopyLocation))
                    {
                        strTemp = strTemp + appointInfo.OPFCalendarEventCopyLocation + Constants.Chars8;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }
                }
                if (appointInfo.OPFCalendarEventAllowNewTimeProposal != null)
                {
                    strTemp = Constants.Title_NewTimeProposal;
                    if (!string.IsNullOrEmpty(appointInfo.OPFCalendarEventAllowNewTimeProposal))
                    {
                        strTemp = strTemp + appointInfo.OPFCalendarEventAllowNewTimeProposal + Constants.Chars8;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }
                }
                if (appointInfo.OPFCalendarEventCopyDismissTime != null)
                {
                    strTemp = Constants.Title_CalendarEventCopyDismissTime;
                    if (!string.IsNullOrEmpty(appointInfo.OPFCalendarEventCopyDismissTime))
                    {
                        strTemp = strTemp + appointInfo.OPFCalendarEventCopyDismissTime + Constants.Chars8;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }
                }
                if (appointInfo.OPFCalendarEventCopyEndTime != null)
                {
                    strTemp = Constants.Title_CalendarEventEndTime;
                    if (!string.IsNullOrEmpty(appointInfo.OPFCalendarEventCopyEndTime))
                    {
                        strTemp = strTemp + appointInfo.OPFCalendarEventCopyEndTime + Constants.Chars8;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }
                }
                if (appointInfo.OPFCalendarEventCopyEndTimeZone != null)
                {
                    strTemp = Constants.Title_CalendarEventEndTimeZone;
                    if (!string.IsNullOrEmpty(appointInfo.OPFCalendarEventCopyEndTimeZone))
                    {
                        strTemp = strTemp + appointInfo.OPFCalendarEventCopyEndTimeZone + Constants.Chars8;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }
                }
                if (appointInfo.OPFCalendarEventCopyFreeBusyStatus != null)
                {
                    strTemp = Constants.Title_CalendarEventFreeBusyStatus;
                    if (!string.IsNullOrEmpty(appointInfo.OPFCalendarEventCopyFreeBusyStatus))
                    {
                        strTemp = strTemp + appointInfo.OPFCalendarEventCopyFreeBusyStatus + Constants.Chars8;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }
                }
                if (appointInfo.OPFCalendarEventCopyModDate != null)
                {
                    strTemp = Constants.Title_Calendar_ModifyDate;
                    if (!string.IsNullOrEmpty(appointInfo.OPFCalendarEventCopyModDate))
                    {
                        strTemp = strTemp + appointInfo.OPFCalendarEventCopyModDate + Constants.Chars8;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }
                }
                if (appointInfo.OPFCalendarEventCopyReminderDelta != null)
                {
                    strTemp = Constants.Title_Calendar_ReminderDelta;
                    if (!string.IsNullOrEmpty(appointInfo.OPFCalendarEventCopyReminderDelta))
                    {
                        strTemp = strTemp + appointInfo.OPFCalendarEventCopyReminderDelta + Constants.Chars8;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }
                }
                if (appointInfo.OPFCalendarEventCopyStartTime != null)
                {
                    strTemp = Constants.Title_Calendar_StartTime;
                    if (!string.IsNullOrEmpty(appointInfo.OPFCalendarEventCopyStartTime))
                    {
                        strTemp = strTemp + appointInfo.OPFCalendarEventCopyStartTime + Constants.Chars8;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }
                }
                if (appointInfo.OPFCalendarEventCopyReminderTime != null)
                {
                    strTemp = Constants.Title_Calendar_ReminderTime;
                    if (!string.IsNullOrEmpty(appointInfo.OPFCalendarEventCopyReminderTime))
                    {
                        strTemp = strTemp + appointInfo.OPFCalendarEventCopyReminderTime + Constants.Chars8;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }
                }
                if (appointInfo.OPFCalendarEventCopySummary != null)
                {
                    strTemp = Constants.Title_Summary;
                    if (!string.IsNullOrEmpty(appointInfo.OPFCalendarEventCopySummary))
                    {
                        strTemp = strTemp + appointInfo.OPFCalendarEventCopySummary + Constants.Chars8;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }
                }
                if (appointInfo.OPFCalendarEventCopyTravelTime != null)
                {
                    strTemp = Constants.Title_Calendar_TravelTime;
                    if (!string.IsNullOrEmpty(appointInfo.OPFCalendarEventCopyTravelTime))
                    {
                        strTemp = strTemp + appointInfo.OPFCalendarEventCopyTravelTime + Constants.Chars8;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }
                }
                if (appointInfo.OPFCalendarEventGetAcceptStatus != null)
                {
                    strTemp = Constants.Title_Calendar_GetAcceptStatus;
                    if (!string.IsNullOrEmpty(appointInfo.OPFCalendarEventGetAcceptStatus))
                    {
                        strTemp = strTemp + appointInfo.OPFCalendarEventGetAcceptStatus + Constants.Chars8;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }
                }
                if (appointInfo.OPFCalendarEventCopyDescription != null)
                {
                    strTemp = Constants.Title_Calendar_Description;
                    if (!string.IsNullOrEmpty(appointInfo.OPFCalendarEventCopyDescription))
                    {
                        strTemp = strTemp + itemReader.ConvertHtmlToText(appointInfo.OPFCalendarEventCopyDescription) + Constants.Chars8;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }
                }
                else if (appointInfo.OPFCalendarEventCopyDescriptionPlain != null)
                {
                    strTemp = Constants.Title_Calendar_Description;
                    if (!string.IsNullOrEmpty(appointInfo.OPFCalendarEventCopyDescriptionPlain))
                    {
                        strTemp = strTemp + appointInfo.OPFCalendarEventCopyDescriptionPlain + Constants.Chars8;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }
                }
                if (appointInfo.OPFCalendarEventGetStartTimeZoneICSData != null)
                {
                    strTemp = Constants.Title_OPFCalendarEventGetStartTimeZoneICSData;
                    if (!string.IsNullOrEmpty(appointInfo.OPFCalendarEventGetStartTimeZoneICSData))
                    {
                        strTemp = strTemp + appointInfo.OPFCalendarEventGetStartTimeZoneICSData + Constants.Chars8;
                        appoint.Append(strTemp);
                        appoint.AppendLine();
                    }
                }

                string pathCalendarTemp;
                pathCalendarTemp = Path.Combine(tempPath, Constants.TempFolderForAppointment) + Path.DirectorySeparatorChar;
                Directory.CreateDirectory(pathCalendarTemp);

                string pathtoBodyFile = pathCalendarTemp + "myemail.txt";

                StreamWriter outputFile = new StreamWriter(pathtoBodyFile);
                string strAppointString = appoint.ToString();


                outputFile.Write(strAppointString);


                outputFile.Close();

                if (File.Exists(pathtoBodyFile))
                {
                    webBrowser2.Url = new Uri(pathtoBodyFile);
                }



            }
        }
    }
}
