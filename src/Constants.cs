/*
 * Holds caption and text constants: each Title_ value ends in a colon and a space, so a field
 * value can be appended straight after it, and LineBreak ends each line. The last two give a
 * temporary folder name and a completion message.
 */
namespace GardaBex
{
    // Captions of the appointment preview, its line end and folder, and the end-of-conversion message.
    public static class Constants
    {
        public const string Title_InvitationsHaveBeenSent = "Invitations Have Been Sent: ";
        public const string Title_Attendees = "Attendees: ";
        public const string Title_Organizer = "Organizer: ";
        public const string Title_Location = "Location: ";
        public const string Title_NewTimeProposal = "New Time Proposal: ";
        public const string Title_CalendarEventCopyDismissTime = "Dismiss Time: ";
        public const string Title_CalendarEventEndTime = "End Time: ";
        public const string Title_CalendarEventEndTimeZone = "End Time Zone: ";
        public const string Title_CalendarEventFreeBusyStatus = "Free/Busy Status: ";
        public const string Title_Calendar_ModifyDate = "Modified: ";
        public const string Title_Calendar_ReminderDelta = "Reminder Delta: ";
        public const string Title_Calendar_StartTime = "Start Time: ";
        public const string Title_Calendar_ReminderTime = "Reminder Time: ";
        public const string Title_Summary = "Summary: ";
        public const string Title_Calendar_TravelTime = "Travel Time: ";
        public const string Title_Calendar_GetAcceptStatus = "Accept Status: ";
        public const string Title_Calendar_Description = "Description: ";
        public const string Title_OPFCalendarEventGetStartTimeZoneICSData = "Start Time Zone: ";
        /// <summary>
        /// A CR LF pair; for example Title_Location + "Room 4" + LineBreak yields the line
        /// "Location: Room 4" followed by the Windows line end.
        /// </summary>
        public const string LineBreak = "\r\n";
        /// <summary>
        /// A bare name with no separator or root, so it must be joined to a parent directory before
        /// use.
        /// </summary>
        public const string TempFolderForAppointment = "TempAppointment";
        public const string SuccessText = "Conversion completed successfully.";
    }
}
