/*
 * Holds the values of one note as four string properties: creation date, modification date, text
 * and title. Each property is a direct get and set with no checks, and each one reads null until
 * it is assigned.
 */
using System;

namespace GardaBex
{
    /// <summary>
    /// This class is used to store the data of a note
    /// </summary>
    public class NoteInfoData
    {
        private String m_sOPFNoteCopyCreationDate;
        public String OPFNoteCopyCreationDate { get { return m_sOPFNoteCopyCreationDate; } set { m_sOPFNoteCopyCreationDate = value; } }

        /// <summary>
        /// The modification date is kept apart from the creation date, and nothing here checks
        /// which one comes first.
        /// </summary>
        private String m_sOPFNoteCopyModDate;
        public String OPFNoteCopyModDate { get { return m_sOPFNoteCopyModDate; } set { m_sOPFNoteCopyModDate = value; } }

        private String m_sOPFNoteCopyText;
        public String OPFNoteCopyText { get { return m_sOPFNoteCopyText; } set { m_sOPFNoteCopyText = value; } }

        private String m_sOPFNoteCopyTitle;
        public String OPFNoteCopyTitle { get { return m_sOPFNoteCopyTitle; } set { m_sOPFNoteCopyTitle = value; } }
    }
}
