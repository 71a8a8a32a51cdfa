/*
 * Groups fixed strings into nested static classes by use: export format names, a button caption, a
 * licence value, message and title texts, and Outlook folder class names. As public const fields,
 * their values are copied into calling code at compile time, so a changed value reaches other
 * assemblies only after those are rebuilt.
 */
namespace GardaBex
{
    // Constants of the Export Items dialog (RightExportItems).
    public static class Constant
    {
        public static class Product
        {
            public const string PST = "PST";
            public const string MSG = "MSG";
            public const string EML = "EML";
            public const string EMLX = "EMLX";
            public const string HTML = "HTML";
            public const string MHTML = "MHTML";
            public const string MBOX = "MBOX";
            public const string VCF = "VCF";
            public const string ICS = "ICS";
        }

        public static class ActionButton
        {
            public const string EXPORT = "Export";
        }

        public static class ApplicationName
        {
            // the licensed SoftwareAs, lower case ("Premium"); the trial value is "FreeTrial"
            public const string WEBDAV_Exchange = "premium";
        }

        public static class Message
        {
            public const string ADVANCE_API_NOT_ALLOWED = "The trial version exports only the first 30 items of each folder.";
            public const string NOT_START_EXPORT = "Do you want to close the export?";
        }

        public static class MB_TITLE
        {
            public const string QUESTION = "Question";
        }

        /// <summary>
        /// Each value is an Outlook folder container class; ANY_TYPE holds the same class as a mail
        /// folder, IPF.Note.
        /// </summary>
        public static class FolderTypes
        {
            public const string ANY_TYPE = "IPF.Note";
            public const string APPOINTMENT = "IPF.Appointment";
            public const string CONTACT = "IPF.Contact";
            public const string TASK = "IPF.Task";
            public const string NOTE = "IPF.StickyNote";
        }
    }
}
