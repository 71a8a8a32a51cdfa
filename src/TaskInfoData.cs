/*
 * Holds the values of one task as string properties, each a direct get and set over a private
 * field with no parsing or validation. Dates, priority and note text are all stored as strings, so
 * their format is set by the code that fills and reads them. Each property reads null until it is
 * assigned.
 */
using System;

namespace GardaBex
{
    /// <summary>
    /// This class is used to store the data of a task
    /// </summary>
    public class TaskInfoData
    {
        private String m_sOPFTaskCopyReminderTime;
        public String OPFTaskCopyReminderTime { get { return m_sOPFTaskCopyReminderTime; } set { m_sOPFTaskCopyReminderTime = value; } }

        private String m_sOPFTaskCopyCompletedDateTime;
        /// <summary>
        /// The completed time is independent of the due time and the reminder time. A task can hold
        /// a completed time earlier than its due time, or no completed time at all.
        /// </summary>
        public String OPFTaskCopyCompletedDateTime { get { return m_sOPFTaskCopyCompletedDateTime; } set { m_sOPFTaskCopyCompletedDateTime = value; } }

        private String m_sOPFTaskCopyModDate;
        public String OPFTaskCopyModDate { get { return m_sOPFTaskCopyModDate; } set { m_sOPFTaskCopyModDate = value; } }

        private String m_sOPFTaskCopyName;
        public String OPFTaskCopyName { get { return m_sOPFTaskCopyName; } set { m_sOPFTaskCopyName = value; } }

        private String m_sOPFTaskCopyNote;
        public String OPFTaskCopyNote { get { return m_sOPFTaskCopyNote; } set { m_sOPFTaskCopyNote = value; } }

        /// <summary>
        /// The plain note is a separate string from the note above. Changing one does not update
        /// the other.
        /// </summary>
        private String m_sOPFTaskCopyNotePlain;
        public String OPFTaskCopyNotePlain { get { return m_sOPFTaskCopyNotePlain; } set { m_sOPFTaskCopyNotePlain = value; } }

        /// <summary>
        /// Priority is kept as text and not as a number, so this class does not sort or compare it.
        /// </summary>
        private String m_sOPFTaskGetPriority;
        public String OPFTaskGetPriority { get { return m_sOPFTaskGetPriority; } set { m_sOPFTaskGetPriority = value; } }

        private String m_sOPFTaskCopyDueDateTime;
        public String OPFTaskCopyDueDateTime { get { return m_sOPFTaskCopyDueDateTime; } set { m_sOPFTaskCopyDueDateTime = value; } }
    }
}
