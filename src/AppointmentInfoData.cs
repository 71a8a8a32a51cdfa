/*
 * Holds the values of one calendar event as a plain set of properties, which a caller fills one by
 * one and reads back later. Each property wraps a private field with a direct get and set. Nothing
 * is validated, converted or initialized, so a property returns exactly what was assigned and
 * reads null until it is set. Every value except the attendee list is kept as a string, including
 * times, flags and durations, so the code that writes and reads them must agree on their format.
 */
using System;
using System.Collections.Generic;

namespace GardaBex
{
    /// <summary>
    /// This class is used to store the data of a calendar event
    /// </summary>
    public class AppointmentInfoData
    {
        /// <summary>
        /// This is a string and not a bool, so any text can be stored here. Null and an empty
        /// string stay different, because nothing here normalizes either one.
        /// </summary>
        private String m_sInvitationsHaveBeenSent;
        public String InvitationsHaveBeenSent { get { return m_sInvitationsHaveBeenSent; } set { m_sInvitationsHaveBeenSent = value; } }

        private String m_sOPFCalendarEventAllowNewTimeProposal;
        public String OPFCalendarEventAllowNewTimeProposal { get { return m_sOPFCalendarEventAllowNewTimeProposal; } set { m_sOPFCalendarEventAllowNewTimeProposal = value; } }

        /// <summary>
        /// The dismiss, end, start and reminder times are separate strings. Nothing here checks
        /// them against each other, so an end time earlier than the start time is kept as given.
        /// </summary>
        private String m_sOPFCalendarEventCopyDismissTime;
        public String OPFCalendarEventCopyDismissTime { get { return m_sOPFCalendarEventCopyDismissTime; } set { m_sOPFCalendarEventCopyDismissTime = value; } }

        private String m_sOPFCalendarEventCopyEndTime;
        public String OPFCalendarEventCopyEndTime { get { return m_sOPFCalendarEventCopyEndTime; } set { m_sOPFCalendarEventCopyEndTime = value; } }

        /// <summary>
        /// The end time zone is stored separately from the start time zone further down. The two
        /// can differ, and changing one never changes the other.
        /// </summary>
        private String m_sOPFCalendarEventCopyEndTimeZone;
        public String OPFCalendarEventCopyEndTimeZone { get { return m_sOPFCalendarEventCopyEndTimeZone; } set { m_sOPFCalendarEventCopyEndTimeZone = value; } }

        private String m_sOPFCalendarEventCopyFreeBusyStatus;
        public String OPFCalendarEventCopyFreeBusyStatus { get { return m_sOPFCalendarEventCopyFreeBusyStatus; } set { m_sOPFCalendarEventCopyFreeBusyStatus = value; } }

        private String m_sOPFCalendarEventCopyModDate;
        public String OPFCalendarEventCopyModDate { get { return m_sOPFCalendarEventCopyModDate; } set { m_sOPFCalendarEventCopyModDate = value; } }

        /// <summary>
        /// The reminder delta, the reminder time and the original reminder time are independent
        /// fields. Setting one does not recompute the others, so a caller that edits one must keep
        /// the rest consistent.
        /// </summary>
        private String m_sOPFCalendarEventCopyReminderDelta;
        public String OPFCalendarEventCopyReminderDelta { get { return m_sOPFCalendarEventCopyReminderDelta; } set { m_sOPFCalendarEventCopyReminderDelta = value; } }

        private String m_sOPFCalendarEventCopyStartTime;
        public String OPFCalendarEventCopyStartTime { get { return m_sOPFCalendarEventCopyStartTime; } set { m_sOPFCalendarEventCopyStartTime = value; } }

        private String m_sOPFCalendarEventCopyReminderTime;
        public String OPFCalendarEventCopyReminderTime { get { return m_sOPFCalendarEventCopyReminderTime; } set { m_sOPFCalendarEventCopyReminderTime = value; } }

        private String m_sOPFCalendarEventCopySummary;
        public String OPFCalendarEventCopySummary { get { return m_sOPFCalendarEventCopySummary; } set { m_sOPFCalendarEventCopySummary = value; } }

        private String m_sOPFCalendarEventCopyTravelTime;
        public String OPFCalendarEventCopyTravelTime { get { return m_sOPFCalendarEventCopyTravelTime; } set { m_sOPFCalendarEventCopyTravelTime = value; } }

        private String m_sOPFCalendarEventCopyUUID;
        public String OPFCalendarEventCopyUUID { get { return m_sOPFCalendarEventCopyUUID; } set { m_sOPFCalendarEventCopyUUID = value; } }

        private String m_sOPFCalendarEventGetAcceptStatus;
        public String OPFCalendarEventGetAcceptStatus { get { return m_sOPFCalendarEventGetAcceptStatus; } set { m_sOPFCalendarEventGetAcceptStatus = value; } }

        /// <summary>
        /// Like its start counterpart, this flag is a string, and nothing here links it to the end
        /// time zone value. A caller can store a zone and also mark it as set to default.
        /// </summary>
        private String m_sOPFCalendarEventGetEndTimeZoneSetToDefault;
        public String OPFCalendarEventGetEndTimeZoneSetToDefault { get { return m_sOPFCalendarEventGetEndTimeZoneSetToDefault; } set { m_sOPFCalendarEventGetEndTimeZoneSetToDefault = value; } }

        /// <summary>
        /// This flag is not tied to the reminder fields. It can say there is no reminder while a
        /// reminder time is still stored.
        /// </summary>
        private String m_sOPFCalendarEventGetHasReminder;
        public String OPFCalendarEventGetHasReminder { get { return m_sOPFCalendarEventGetHasReminder; } set { m_sOPFCalendarEventGetHasReminder = value; } }

        /// <summary>
        /// This is the only member that is not a string. The getter returns the stored list itself,
        /// so adding to a list obtained from it changes this object. The setter keeps the caller's
        /// list reference as it is. The list is null until one is assigned, so a caller must assign
        /// a list before adding attendees.
        /// </summary>
        private List<OLMEmailAddress> m_sOPFCalendarEventCopyAttendeeList;
        public List<OLMEmailAddress> OPFCalendarEventCopyAttendeeList { get { return m_sOPFCalendarEventCopyAttendeeList; } set { m_sOPFCalendarEventCopyAttendeeList = value; } }

        /// <summary>
        /// The organizer is a separate string. It appears in the attendee list only if a caller
        /// also adds it there.
        /// </summary>
        private String m_sOPFCalendarEventCopyOrganizer;
        public String OPFCalendarEventCopyOrganizer { get { return m_sOPFCalendarEventCopyOrganizer; } set { m_sOPFCalendarEventCopyOrganizer = value; } }

        private String m_sOPFCalendarEventGetStartTimeZoneICSData;
        public String OPFCalendarEventGetStartTimeZoneICSData { get { return m_sOPFCalendarEventGetStartTimeZoneICSData; } set { m_sOPFCalendarEventGetStartTimeZoneICSData = value; } }

        private String m_sOPFCalendarEventGetIsAllDayEvent;
        public String OPFCalendarEventGetIsAllDayEvent { get { return m_sOPFCalendarEventGetIsAllDayEvent; } set { m_sOPFCalendarEventGetIsAllDayEvent = value; } }

        private String m_sOPFCalendarEventGetIsPrivate;
        public String OPFCalendarEventGetIsPrivate { get { return m_sOPFCalendarEventGetIsPrivate; } set { m_sOPFCalendarEventGetIsPrivate = value; } }

        private String m_sOPFCalendarEventGetStartTimeZoneSetToDefault;
        public String OPFCalendarEventGetStartTimeZoneSetToDefault { get { return m_sOPFCalendarEventGetStartTimeZoneSetToDefault; } set { m_sOPFCalendarEventGetStartTimeZoneSetToDefault = value; } }

        /// <summary>
        /// This flag and the recurrence value below are set independently. A recurrence string can
        /// be present while this flag says the event does not recur.
        /// </summary>
        private String m_sOPFCalendarEventIsRecurring;
        public String OPFCalendarEventIsRecurring { get { return m_sOPFCalendarEventIsRecurring; } set { m_sOPFCalendarEventIsRecurring = value; } }

        private String m_sOPFCalendarEventSetIsOwner;
        public String OPFCalendarEventSetIsOwner { get { return m_sOPFCalendarEventSetIsOwner; } set { m_sOPFCalendarEventSetIsOwner = value; } }

        private String m_sOPFCalendarEventCopyLocation;
        public String OPFCalendarEventCopyLocation { get { return m_sOPFCalendarEventCopyLocation; } set { m_sOPFCalendarEventCopyLocation = value; } }

        private String m_sOPFCalendarEventCopyStartTimeZone;
        public String OPFCalendarEventCopyStartTimeZone { get { return m_sOPFCalendarEventCopyStartTimeZone; } set { m_sOPFCalendarEventCopyStartTimeZone = value; } }

        private String m_sOPFCalendarEventCopyOriginalReminderTime;
        public String OPFCalendarEventCopyOriginalReminderTime { get { return m_sOPFCalendarEventCopyOriginalReminderTime; } set { m_sOPFCalendarEventCopyOriginalReminderTime = value; } }

        private String m_sOPFCalendarEventCopyRecurrence;
        public String OPFCalendarEventCopyRecurrence { get { return m_sOPFCalendarEventCopyRecurrence; } set { m_sOPFCalendarEventCopyRecurrence = value; } }

        /// <summary>
        /// The description and its plain form are two separate strings. Setting one does not derive
        /// the other, so a caller that edits the text should update both.
        /// </summary>
        private String m_sOPFCalendarEventCopyDescription;
        public String OPFCalendarEventCopyDescription { get { return m_sOPFCalendarEventCopyDescription; } set { m_sOPFCalendarEventCopyDescription = value; } }

        private String m_sOPFCalendarEventCopyDescriptionPlain;
        public String OPFCalendarEventCopyDescriptionPlain { get { return m_sOPFCalendarEventCopyDescriptionPlain; } set { m_sOPFCalendarEventCopyDescriptionPlain = value; } }
    }
}
