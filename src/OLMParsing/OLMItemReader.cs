/*
 * Converts items from an archive of XML item files into Aspose.Email MAPI objects. Loading goes
 * through the shared Extractor: LoadMessage or LoadExtractedMessage brings one XML entry into
 * WorkingFolder, and EscapeText strips characters the XML reader would reject. ParseItem then
 * hands each root child to ReadEmail, ReadContact, ReadAppointment, ReadTask or ReadNote, which
 * copy raw element text into record objects keyed by names from StringTable. The Convert methods
 * map those records onto MapiMessage, MapiContact, MapiCalendar, MapiTask and MapiNote, using
 * UnescapeText for text and ParseDate for dates. ConvertMessage also writes a header-only MIME
 * file through LumiSoft, reloads it with Aspose and attaches files that ExtractAttachment finds
 * through the Files list. WorkingFolder, Extractor and Files must be set before any load or
 * message conversion, and all instances share one static date format.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Aspose.Email;
using Aspose.Email.Mapi;
using SevenZip;
using GardaBex;
using LumiSoft.Net.Mime;

namespace OLMParsing
{
    /// <summary>
    /// Holds the per-archive state that the load and convert methods read: the working folder on
    /// disk, the open extractor and the entry list used to find attachments. Between calls it keeps
    /// no per-item state other than the files written under the working folder.
    /// </summary>
    class OLMItemReader
    {
        /// <summary>
        /// Root directory for every file this class writes. Paths are built by plain string
        /// concatenation, usually as workingFolder + StringTable.Get(12) + name, so the exact form
        /// of this value decides the paths produced and the prefix checks in ExtractAttachment and
        /// LoadExtractedMessage.
        /// </summary>
        private string workingFolder;
        /// <summary>
        /// Archive reader used by LoadMessage and ExtractAttachment. It is never created here and
        /// must be assigned through Extractor before those calls. If it is null, the resulting
        /// exception is swallowed by their catch blocks and nothing is extracted.
        /// </summary>
        private SevenZip.SevenZipExtractor extractor;
        private List<OLMFolderInfo> folders;
        /// <summary>
        /// Entry list that ExtractAttachment scans to match an attachment's archive path to an
        /// archive entry. An empty list makes every lookup return the bare working folder, and a
        /// null list gives the same result through the caught exception.
        /// </summary>
        private List<OLMFileInfo> files;
        /// <summary>
        /// Time pattern read once from StringTable in the static constructor and copied into
        /// dateTimeFormat.LongTimePattern on every ParseDate call.
        /// </summary>
        private static string timePattern;
        /// <summary>
        /// Single format object shared by all instances. It is created culture-independent in the
        /// static constructor and modified by each ParseDate call before parsing.
        /// </summary>
        private static DateTimeFormatInfo dateTimeFormat;

        /// <summary>
        /// Plain get/set with no validation. Changing it between calls changes where later header
        /// files, cached messages and attachments are written and looked up.
        /// </summary>
        public string WorkingFolder
        {
            get { return workingFolder; }
            set { workingFolder = value; }
        }

        /// <summary>
        /// Must be an extractor opened on the archive whose entries fill Files, because
        /// ExtractAttachment passes those entries' file names to it for extraction.
        /// </summary>
        public SevenZip.SevenZipExtractor Extractor
        {
            get { return extractor; }
            set { extractor = value; }
        }

        public List<OLMFolderInfo> Folders
        {
            get { return folders; }
            set { folders = value; }
        }

        /// <summary>
        /// Set by the caller. ConvertMessage and LoadMessage both pass it to ExtractAttachment for
        /// every attachment they resolve.
        /// </summary>
        public List<OLMFileInfo> Files
        {
            get { return files; }
            set { files = value; }
        }

        /// <summary>
        /// Builds a MapiNote from a note record: the title becomes Subject and the text becomes
        /// Body, both unescaped. A null record yields an empty note, and an exception leaves the
        /// note with whatever fields were set before it.
        /// </summary>
        public MapiNote ConvertNote(NoteInfoData note)
        {
            MapiNote mapiNote = new MapiNote();
            if (note != null)
            {
                try
                {
                    // Empty fields are skipped, so the MapiNote keeps its defaults instead of
                    // receiving an empty string.
                    if ((String.IsNullOrEmpty(note.OPFNoteCopyTitle) == false))
                    {
                        mapiNote.Subject = UnescapeText(note.OPFNoteCopyTitle);
                    }
                    if ((String.IsNullOrEmpty(note.OPFNoteCopyText) == false))
                    {
                        mapiNote.Body = UnescapeText(note.OPFNoteCopyText);
                    }
                } catch {}
            }
            return mapiNote;
        }

        /// <summary>
        /// Builds a MapiTask from a task record. All fields are applied in order inside one try, so
        /// an exception from ParseDate on the reminder string skips every later field. A failure on
        /// the due date, the last step, loses only that field.
        /// </summary>
        public MapiTask ConvertTask(TaskInfoData task)
        {
            MapiTask mapiTask = new MapiTask();
            if (task != null)
            {
                try
                {
                    if ((String.IsNullOrEmpty(task.OPFTaskCopyReminderTime) == false))
                    {
                        // ParseDate throws on a string it cannot read. Because this is the first
                        // step, such a failure leaves the task with only its defaults.
                        mapiTask.ReminderTime = ParseDate(task.OPFTaskCopyReminderTime);
                        // ReadTask stores no start time, so StartDate is set from the same
                        // reminder string and always equals ReminderTime when this branch runs.
                        mapiTask.StartDate = ParseDate(task.OPFTaskCopyReminderTime);
                    }
                    if ((String.IsNullOrEmpty(task.OPFTaskCopyName) == false))
                    {
                        mapiTask.Subject = UnescapeText(task.OPFTaskCopyName);
                    }
                    if ((String.IsNullOrEmpty(task.OPFTaskCopyNote) == false))
                    {
                        mapiTask.Body = UnescapeText(task.OPFTaskCopyNote);
                    }
                    // Runs after the rich note, so when both are present the plain note overwrites
                    // Body. With only the rich note present, its unescaped text stays.
                    if ((String.IsNullOrEmpty(task.OPFTaskCopyNotePlain) == false))
                    {
                        mapiTask.Body = UnescapeText(task.OPFTaskCopyNotePlain);
                    }
                    if ((String.IsNullOrEmpty(task.OPFTaskCopyDueDateTime) == false))
                    {
                        // The due date comes last, so a parse failure here changes nothing already
                        // assigned.
                        mapiTask.DueDate = ParseDate(task.OPFTaskCopyDueDateTime);
                    }
                } catch {}
            }
            return mapiTask;
        }

        /// <summary>
        /// Builds a MapiCalendar from an appointment record. When ICS data is present it is loaded
        /// first and may replace the calendar object entirely. Every later field is then written on
        /// top, most of them inside their own try so one bad field does not stop the rest.
        /// </summary>
        public MapiCalendar ConvertAppointment(AppointmentInfoData appointment)
        {
            MapiCalendar calendar = new MapiCalendar();
            if (appointment != null)
            {
                try
                {
                    // Must stay first, because the conversion below assigns a new object to
                    // calendar and would discard any field set before it.
                    if ((String.IsNullOrEmpty(appointment.OPFCalendarEventGetStartTimeZoneICSData) == false))
                    {
                        try
                        {
                            // Encoding.ASCII turns every non-ASCII character into '?', so the ICS
                            // text is read as 7-bit only.
                            byte[] icsBytes = System.Text.Encoding.ASCII.GetBytes(appointment.OPFCalendarEventGetStartTimeZoneICSData);
                            System.IO.MemoryStream icsStream = new System.IO.MemoryStream(icsBytes);
                            // Aspose parses the stream as an iCalendar appointment. Malformed data
                            // throws and is caught below, leaving the empty calendar created at
                            // the start.
                            Aspose.Email.Calendar.Appointment icsAppointment = Aspose.Email.Calendar.Appointment.Load(icsStream);
                            Aspose.Email.MailMessage mailMessage = new Aspose.Email.MailMessage();
                            // The appointment is wrapped as an alternate view of an otherwise
                            // empty MailMessage so that MapiMessage.FromMailMessage can turn it
                            // into a calendar item.
                            mailMessage.AddAlternateView(icsAppointment.RequestApointment());
                            Aspose.Email.Mapi.MapiMessage mapiMessage = Aspose.Email.Mapi.MapiMessage.FromMailMessage(mailMessage);
                            // The cast throws InvalidCastException when the converted item is not
                            // a calendar. The catch then keeps the earlier calendar object.
                            calendar = (MapiCalendar) mapiMessage.ToMapiMessageItem();
                        } catch {}
                    }
                    if ((appointment.OPFCalendarEventCopyAttendeeList != null))
                    {
                        try
                        {
                            // A fresh attendee set is built and assigned as a whole, replacing any
                            // attendees that came from the ICS data. Each attendee is added with
                            // its address and name as a MAPI_TO recipient.
                            MapiCalendarAttendees attendees = new MapiCalendarAttendees();
                            foreach(OLMEmailAddress attendee in appointment.OPFCalendarEventCopyAttendeeList)
                            {
                                attendees.AppointmentRecipients.Add(attendee.Address, attendee.Name, Aspose.Email.Mapi.MapiRecipientType.MAPI_TO);
                            }
                            // Reached only if every Add succeeded, so an exception from one
                            // attendee drops the whole list.
                            calendar.Attendees = attendees;
                        } catch {}
                    }
                    if ((String.IsNullOrEmpty(appointment.OPFCalendarEventCopyOrganizer) == false))
                    {
                        try
                        {
                            // The single organizer string is used as both the address and the
                            // display name, added with recipient type MAPI_ORIG.
                            calendar.Recipients.Add(appointment.OPFCalendarEventCopyOrganizer, appointment.OPFCalendarEventCopyOrganizer, Aspose.Email.Mapi.MapiRecipientType.MAPI_ORIG);
                        } catch {}
                    }
                    if ((String.IsNullOrEmpty(appointment.OPFCalendarEventCopyDescription) == false))
                    {
                        try
                        {
                            // The description is unescaped and stored as an HTML body.
                            calendar.SetBodyContent(UnescapeText(appointment.OPFCalendarEventCopyDescription), Aspose.Email.Mapi.BodyContentType.Html);
                        } catch {}
                    }
                    if ((String.IsNullOrEmpty(appointment.OPFCalendarEventCopyDescriptionPlain) == false))
                    {
                        try
                        {
                            // The plain description fills Body only when no HTML body exists, so
                            // the HTML description above takes precedence.
                            if ((calendar.BodyHtml == null))
                            {
                                // Unlike most fields in this method, this text is stored without
                                // UnescapeText.
                                calendar.Body = appointment.OPFCalendarEventCopyDescriptionPlain;
                            }
                        } catch {}
                    }
                    if ((String.IsNullOrEmpty(appointment.OPFCalendarEventCopyEndTime) == false))
                    {
                        try
                        {
                            // The end time is set before the start time and the two are never
                            // compared, so an end earlier than the start passes through unchanged.
                            calendar.EndDate = ParseDate(appointment.OPFCalendarEventCopyEndTime);
                        } catch {}
                    }
                    if ((String.IsNullOrEmpty(appointment.OPFCalendarEventCopyReminderDelta) == false))
                    {
                        try
                        {
                            // The delta text is unescaped and parsed as an integer, for example
                            // "15" gives 15. Non-numeric text throws and is caught, leaving
                            // ReminderDelta as it was.
                            calendar.ReminderDelta = int.Parse(UnescapeText(appointment.OPFCalendarEventCopyReminderDelta));
                        } catch {}
                    }
                    if ((String.IsNullOrEmpty(appointment.OPFCalendarEventCopyStartTime) == false))
                    {
                        try
                        {
                            calendar.StartDate = ParseDate(appointment.OPFCalendarEventCopyStartTime);
                        } catch {}
                    }
                    // These last fields have no inner try. An exception in any of them skips the
                    // ones after it (summary, reminder flag, location) and is swallowed by the
                    // outer catch.
                    if ((String.IsNullOrEmpty(appointment.OPFCalendarEventCopyReminderTime) == false))
                    {
                        // The reminder time string is stored unparsed in ReminderFileParameter
                        // rather than converted to a date.
                        calendar.ReminderFileParameter = UnescapeText(appointment.OPFCalendarEventCopyReminderTime);
                    }
                    if ((String.IsNullOrEmpty(appointment.OPFCalendarEventCopySummary) == false))
                    {
                        calendar.Subject = UnescapeText(appointment.OPFCalendarEventCopySummary);
                    }
                    if ((String.IsNullOrEmpty(appointment.OPFCalendarEventGetHasReminder) == false))
                    {
                        // Only an exact match with StringTable.Get(0), the same token
                        // ConvertMessage tests for HasHTML, sets the reminder. Any other non-empty
                        // value clears it, and an absent value leaves the default.
                        if ((UnescapeText(appointment.OPFCalendarEventGetHasReminder) == StringTable.Get(0)))
                        {
                            calendar.ReminderSet = true;
                        }
                        else
                        {
                            calendar.ReminderSet = false;
                        }
                    }
                    if ((String.IsNullOrEmpty(appointment.OPFCalendarEventCopyLocation) == false))
                    {
                        calendar.Location = UnescapeText(appointment.OPFCalendarEventCopyLocation);
                    }
                } catch {}
            }
            return calendar;
        }

        /// <summary>
        /// Builds a MapiContact from a contact record. Only the four address blocks are wrapped in
        /// try. Date parsing and the remaining assignments are not, so an invalid birthday or
        /// anniversary throws out of the method to the caller.
        /// </summary>
        public MapiContact ConvertContact(ContactInfoData contact)
        {
            MapiContact mapiContact = new MapiContact();
            if(contact != null)
            {
                // Each address list contributes only its first entry, converted through
                // ToMailAddresses. The default e-mail list fills Email1, the default IM list fills
                // DefaultEmailAddress, and numbered lists 1 and 2 fill Email2 and Email3.
                if ((contact.OPFContactCopyDefaultEmailAddress != null))
                {
                    // FormatAddresses serves as an emptiness test. A list whose only entry has
                    // neither name nor address formats to an empty string and is skipped.
                    if ((String.IsNullOrEmpty(FormatAddresses(contact.OPFContactCopyDefaultEmailAddress)) == false))
                    {
                        try
                        {
                            MailAddressCollection addresses = ToMailAddresses(contact.OPFContactCopyDefaultEmailAddress);
                            if (addresses != null)
                            {
                                // ToMailAddresses skips entries it cannot build, so the first
                                // address that survives is used, not necessarily the first in the
                                // record.
                                if (addresses.Count > 0)
                                {
                                    // The first address's display name and address go to Email1.
                                    // Any further addresses in the list are dropped.
                                    mapiContact.ElectronicAddresses.Email1.DisplayName = addresses[0].DisplayName;
                                    mapiContact.ElectronicAddresses.Email1.EmailAddress = addresses[0].Address;
                                }
                            }
                        } catch
                        {
                        }
                    }
                }
                // The IM list is handled as an address list and written to the default e-mail
                // slot.
                if ((contact.OPFContactCopyDefaultIMAddress != null))
                {
                    if ((String.IsNullOrEmpty(FormatAddresses(contact.OPFContactCopyDefaultIMAddress)) == false))
                    {
                        try
                        {
                            MailAddressCollection addresses = ToMailAddresses(contact.OPFContactCopyDefaultIMAddress);
                            if (addresses != null)
                            {
                                if (addresses.Count > 0)
                                {
                                    // Same first-entry rule, written to the default e-mail slot.
                                    mapiContact.ElectronicAddresses.DefaultEmailAddress.DisplayName = addresses[0].DisplayName;
                                    mapiContact.ElectronicAddresses.DefaultEmailAddress.EmailAddress = addresses[0].Address;
                                }
                            }
                        } catch
                        {
                        }
                    }
                }
                if ((contact.OPFContactCopyEmailAddressList1 != null))
                {
                    if ((String.IsNullOrEmpty(FormatAddresses(contact.OPFContactCopyEmailAddressList1)) == false))
                    {
                        try
                        {
                            MailAddressCollection addresses = ToMailAddresses(contact.OPFContactCopyEmailAddressList1);
                            if (addresses != null)
                            {
                                if (addresses.Count > 0)
                                {
                                    mapiContact.ElectronicAddresses.Email2.DisplayName = addresses[0].DisplayName;
                                    mapiContact.ElectronicAddresses.Email2.EmailAddress = addresses[0].Address;
                                }
                            }
                        } catch
                        {
                        }
                    }
                }
                if ((contact.OPFContactCopyEmailAddressList2 != null))
                {
                    if ((String.IsNullOrEmpty(FormatAddresses(contact.OPFContactCopyEmailAddressList2)) == false))
                    {
                        try
                        {
                            MailAddressCollection addresses = ToMailAddresses(contact.OPFContactCopyEmailAddressList2);
                            if (addresses != null)
                            {
                                if (addresses.Count > 0)
                                {
                                    mapiContact.ElectronicAddresses.Email3.DisplayName = addresses[0].DisplayName;
                                    mapiContact.ElectronicAddresses.Email3.EmailAddress = addresses[0].Address;
                                }
                            }
                        } catch
                        {
                        }
                    }
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyAnniversary) == false))
                {
                    // ParseDate runs outside any try, so a malformed anniversary aborts the whole
                    // conversion with an exception.
                    mapiContact.Events.WeddingAnniversary = ParseDate(contact.OPFContactCopyAnniversary);
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyAssistantPhone) == false))
                {
                    // The assistant phone and business fax are unescaped. The other scalar fields
                    // below are copied as read, so any substitutions made by EscapeText remain in
                    // them.
                    mapiContact.Telephones.AssistantTelephoneNumber = UnescapeText(contact.OPFContactCopyAssistantPhone);
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyBusinessFax) == false))
                {
                    mapiContact.ElectronicAddresses.BusinessFax.FaxNumber = UnescapeText(contact.OPFContactCopyBusinessFax);
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyBusinessHomePage) == false))
                {
                    // Web pages and the other plain fields are assigned directly from the record
                    // strings.
                    mapiContact.PersonalInfo.BusinessHomePage = contact.OPFContactCopyBusinessHomePage;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyBusinessPhone2) == false))
                {
                    mapiContact.Telephones.Business2TelephoneNumber = contact.OPFContactCopyBusinessPhone2;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyBirthday) == false))
                {
                    // Same unguarded parse as the anniversary. A birthday with text is always set,
                    // or the method throws.
                    mapiContact.Events.Birthday = ParseDate(contact.OPFContactCopyBirthday);
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyBusinessCity) == false))
                {
                    mapiContact.PhysicalAddresses.WorkAddress.City = contact.OPFContactCopyBusinessCity;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyBusinessCompany) == false))
                {
                    mapiContact.ProfessionalInfo.CompanyName = contact.OPFContactCopyBusinessCompany;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyBusinessPhone) == false))
                {
                    mapiContact.Telephones.BusinessTelephoneNumber = contact.OPFContactCopyBusinessPhone;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyCellPhone) == false))
                {
                    mapiContact.Telephones.MobileTelephoneNumber = contact.OPFContactCopyCellPhone;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyBusinessCountry) == false))
                {
                    mapiContact.PhysicalAddresses.WorkAddress.Country = contact.OPFContactCopyBusinessCountry;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyBusinessDepartment) == false))
                {
                    mapiContact.ProfessionalInfo.DepartmentName = contact.OPFContactCopyBusinessDepartment;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyBusinessOffice) == false))
                {
                    mapiContact.ProfessionalInfo.OfficeLocation = contact.OPFContactCopyBusinessOffice;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyBusinessState) == false))
                {
                    mapiContact.PhysicalAddresses.WorkAddress.StateOrProvince = contact.OPFContactCopyBusinessState;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyBusinessStreetAddress) == false))
                {
                    mapiContact.PhysicalAddresses.WorkAddress.Street = contact.OPFContactCopyBusinessStreetAddress;
                }
                // BusinessTitle writes ProfessionalInfo.Title first and OPFContactCopyTitle writes
                // it again at the end, so when both are present the latter wins.
                if ((String.IsNullOrEmpty(contact.OPFContactCopyBusinessTitle) == false))
                {
                    mapiContact.ProfessionalInfo.Title = contact.OPFContactCopyBusinessTitle;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyBusinessZip) == false))
                {
                    mapiContact.PhysicalAddresses.WorkAddress.PostalCode = contact.OPFContactCopyBusinessZip;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyDisplayName) == false))
                {
                    // Display name, given name and surname are mapped independently. Nothing here
                    // derives one from the others.
                    mapiContact.NameInfo.DisplayName = contact.OPFContactCopyDisplayName;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyFirstName) == false))
                {
                    mapiContact.NameInfo.GivenName = contact.OPFContactCopyFirstName;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyLastName) == false))
                {
                    mapiContact.NameInfo.Surname = contact.OPFContactCopyLastName;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyNotes) == false))
                {
                    // NotesPlain is applied after Notes, so a non-empty plain note replaces this
                    // Body.
                    mapiContact.Body = contact.OPFContactCopyNotes;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyNotesPlain) == false))
                {
                    mapiContact.Body = contact.OPFContactCopyNotesPlain;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyHomeCity) == false))
                {
                    mapiContact.PhysicalAddresses.HomeAddress.City = contact.OPFContactCopyHomeCity;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyHomeState) == false))
                {
                    mapiContact.PhysicalAddresses.HomeAddress.StateOrProvince = contact.OPFContactCopyHomeState;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyHomeStreetAddress) == false))
                {
                    mapiContact.PhysicalAddresses.HomeAddress.Street = contact.OPFContactCopyHomeStreetAddress;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyHomeZip) == false))
                {
                    mapiContact.PhysicalAddresses.HomeAddress.PostalCode = contact.OPFContactCopyHomeZip;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyChildren) == false))
                {
                    // The whole children text goes into the first slot of PersonalInfo.Children as
                    // a single entry.
                    mapiContact.PersonalInfo.Children[0] = contact.OPFContactCopyChildren;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyHomeFax) == false))
                {
                    mapiContact.ElectronicAddresses.HomeFax.FaxNumber = contact.OPFContactCopyHomeFax;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyHomePhone) == false))
                {
                    mapiContact.Telephones.HomeTelephoneNumber = contact.OPFContactCopyHomePhone;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyHomePhone2) == false))
                {
                    mapiContact.Telephones.Home2TelephoneNumber = contact.OPFContactCopyHomePhone2;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyHomeWebPage) == false))
                {
                    mapiContact.PersonalInfo.PersonalHomePage = contact.OPFContactCopyHomeWebPage;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyMiddleName) == false))
                {
                    mapiContact.NameInfo.MiddleName = contact.OPFContactCopyMiddleName;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyNickName) == false))
                {
                    mapiContact.NameInfo.Nickname = contact.OPFContactCopyNickName;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyOtherCity) == false))
                {
                    mapiContact.PhysicalAddresses.OtherAddress.City = contact.OPFContactCopyOtherCity;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyOtherCountry) == false))
                {
                    mapiContact.PhysicalAddresses.OtherAddress.Country = contact.OPFContactCopyOtherCountry;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyOtherFax) == false))
                {
                    // The record's other-fax number is stored as PrimaryFax.
                    mapiContact.ElectronicAddresses.PrimaryFax.FaxNumber = contact.OPFContactCopyOtherFax;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyOtherPhone) == false))
                {
                    // The record's other phone is stored as the company main telephone number.
                    mapiContact.Telephones.CompanyMainTelephoneNumber = contact.OPFContactCopyOtherPhone;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyOtherState) == false))
                {
                    mapiContact.PhysicalAddresses.OtherAddress.StateOrProvince = contact.OPFContactCopyOtherState;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyOtherStreetAddress) == false))
                {
                    mapiContact.PhysicalAddresses.OtherAddress.Street = contact.OPFContactCopyOtherStreetAddress;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyOtherZip) == false))
                {
                    mapiContact.PhysicalAddresses.OtherAddress.PostalCode = contact.OPFContactCopyOtherZip;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyPager) == false))
                {
                    mapiContact.Telephones.PagerTelephoneNumber = contact.OPFContactCopyPager;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyRadioPhone) == false))
                {
                    mapiContact.Telephones.RadioTelephoneNumber = contact.OPFContactCopyRadioPhone;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopySetNameSuffix) == false))
                {
                    // The name suffix from the record is written to NameInfo.Initials.
                    mapiContact.NameInfo.Initials = contact.OPFContactCopySetNameSuffix;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopySpousesName) == false))
                {
                    mapiContact.PersonalInfo.SpouseName = contact.OPFContactCopySpousesName;
                }
                if ((String.IsNullOrEmpty(contact.OPFContactCopyTitle) == false))
                {
                    // Runs last among the title assignments and overwrites the business title when
                    // both are present.
                    mapiContact.ProfessionalInfo.Title = contact.OPFContactCopyTitle;
                }
            }
            return mapiContact;
        }

        /// <summary>
        /// Writes a MIME file containing only headers for From, To, Bcc, Cc, Date and Subject, so
        /// that ConvertMessage can let Aspose parse the addresses. The file name is returned
        /// whether or not writing succeeded, because every exception is swallowed.
        /// </summary>
        private string WriteMimeHeaders(string fileName, List<OLMEmailAddress> from, List<OLMEmailAddress> to, List<OLMEmailAddress> bcc, List<OLMEmailAddress> cc, string date, string subject)
        {
            try
            {
                Mime mime = new Mime();
                MimeEntity entity = mime.MainEntity;
                // Each header gets an empty address list even when its source is null, so the
                // written entity always carries all four lists.
                entity.From = new AddressList();
                if ((from != null))
                {
                    try
                    {
                        foreach(OLMEmailAddress address in from)
                        {
                            if ((address != null))
                            {
                                // A MailboxAddress that fails to build throws out of the loop.
                                // That drops the failing entry and all later ones in the same
                                // list, but the other lists are unaffected.
                                entity.From.Add(new MailboxAddress(address.Name, address.Address));
                            }
                        }
                    } catch {}
                }
                entity.To = new AddressList();
                if ((to != null))
                {
                    try
                    {
                        foreach(OLMEmailAddress address in to)
                        {
                            if ((address != null))
                            {
                                entity.To.Add(new MailboxAddress(address.Name, address.Address));
                            }
                        }
                    } catch {}
                }
                entity.Bcc = new AddressList();
                if ((bcc != null))
                {
                    try
                    {
                        foreach(OLMEmailAddress address in bcc)
                        {
                            if ((address != null))
                            {
                                entity.Bcc.Add(new MailboxAddress(address.Name, address.Address));
                            }
                        }
                    } catch {}
                }
                entity.Cc = new AddressList();
                if ((cc != null))
                {
                    try
                    {
                        foreach(OLMEmailAddress address in cc)
                        {
                            if ((address != null))
                            {
                                entity.Cc.Add(new MailboxAddress(address.Name, address.Address));
                            }
                        }
                    } catch {}
                }
                // The date is parsed with DateTime.Parse and the current culture, not with
                // ParseDate's shared format.
                if (((date != null) 
                            && (date != "")))
                {
                    try
                    {
                        // A string the current culture cannot read throws here and is swallowed,
                        // leaving the Date header unset.
                        entity.Date = System.DateTime.Parse(date);
                    } catch {}
                }
                if ((subject != null))
                {
                    // ConvertMessage passes the subject already unescaped, so it is written as is.
                    entity.Subject = subject;
                }
                // If writing fails the exception is swallowed and no file may exist. In that case
                // MailMessage.Load in ConvertMessage throws.
                mime.ToFile(fileName);
            } catch {}
            return fileName;
        }

        /// <summary>
        /// Deletes a directory's files and, when recursive, its subdirectories depth-first,
        /// ignoring each individual failure. Returns false when the path is missing or the final
        /// delete of the path fails, and true otherwise.
        /// </summary>
        public static bool DeleteDirectory(string path, bool recursive)
        {
            try
            {
                // A missing path returns false before anything is touched.
                if ((System.IO.Directory.Exists(path) == false))
                {
                    return false;
                }
                try
                {
                    // A file that cannot be deleted stays behind, which makes the final
                    // Directory.Delete fail and the result false.
                    foreach(string file in System.IO.Directory.GetFiles(path))
                    {
                        try
                        {
                            System.IO.File.Delete(file);
                        } catch {}
                    }
                } catch {}
                if (recursive)
                {
                    try
                    {
                        foreach(string directory in System.IO.Directory.GetDirectories(path))
                        {
                            try
                            {
                                // The nested result is ignored. A failed subtree shows up only
                                // through the parent's own delete failing.
                                DeleteDirectory(directory, recursive);
                            } catch {}
                        }
                    } catch {}
                }
                try
                {
                    // The non-recursive overload succeeds only on an empty directory, so with
                    // recursive false any subdirectory makes this return false.
                    System.IO.Directory.Delete(path);
                } catch
                {
                    return false;
                }
            } catch 
            {
                // Reached only by an exception raised outside the inner try blocks.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Produces a short pseudo-random name by XOR-folding a new GUID's 16 bytes into one 32-bit
        /// value, formatted with StringTable.Get(6).
        /// </summary>
        public string GetUniqueName()
        {
            byte[] bytes = System.Guid.NewGuid().ToByteArray();
            // The four 4-byte words are XORed together. For example, words 0x11111111, 0x22222222,
            // 0x44444444 and 0x88888888 fold to 0xFFFFFFFF. Because the result is 32 bits, two
            // different GUIDs can produce the same name.
            uint hash = BitConverter.ToUInt32(bytes, 0) ^ BitConverter.ToUInt32(bytes, 4) ^ BitConverter.ToUInt32(bytes, 8) ^ BitConverter.ToUInt32(bytes, 12);
            return hash.ToString(StringTable.Get(6));
        }

        /// <summary>
        /// Converts a parsed e-mail record into a MapiMessage. Headers go through a temporary MIME
        /// file, attachments are extracted and copied into WorkingFolder, the body is chosen from
        /// the HTML and text fields, and the delivery and submit times come from the loaded Date.
        /// Only the per-attachment handler catches anything, so a null MessageInfo or a failed
        /// header load throws to the caller.
        /// </summary>
        public MapiMessage ConvertMessage(OLMMessageInfo item)
        {
            // This is only an initial value; it is replaced by the result of FromMailMessage
            // below.
            MapiMessage message = new MapiMessage();
            // The temporary header file is named with GetUniqueName, so each call writes a new
            // file in WorkingFolder, and this method does not remove it.
            string mimeFile = WorkingFolder + StringTable.Get(12) + GetUniqueName() + StringTable.Get(18);
            // ReceivedTime, not SentTime, supplies the Date header, and the subject is unescaped
            // before being written.
            WriteMimeHeaders(mimeFile, item.MessageInfo.FromEmailAddress, item.MessageInfo.ToEmailAddress, item.MessageInfo.BCCEmailAddress, item.MessageInfo.CcEmailAddress, item.MessageInfo.ReceivedTime, UnescapeText(item.MessageInfo.Subject));
            // Loading the header file lets Aspose parse the addresses and date. This throws if
            // WriteMimeHeaders could not create the file.
            Aspose.Email.MailMessage mailMessage = Aspose.Email.MailMessage.Load(mimeFile);
            if (((item.MessageInfo.EmailAttachments != null) 
                        && (item.MessageInfo.EmailAttachments.Count > 0)))
            {
                foreach(Attachments attachment in item.MessageInfo.EmailAttachments)
                {
                    try
                    {
                        string attachmentName = "";
                        string archivePath = "";
                        string extractedPath = "";
                        // Attribute names are lowercased and compared with StringTable.Get(70) for
                        // the attachment name and StringTable.Get(108) for its archive path. A
                        // repeated attribute overwrites the earlier value.
                        foreach(NodeAttibute attribute in attachment.Attachment)
                        {
                            if ((attribute.Name.ToLower() == StringTable.Get(70)))
                            {
                                attachmentName = attribute.Value;
                            }
                            else if ((attribute.Name.ToLower() == StringTable.Get(108)))
                            {
                                // Only the archive path is unescaped; the attachment name is used
                                // as read.
                                archivePath = UnescapeText(attribute.Value);
                            }
                        }
                        // ExtractAttachment returns the bare working folder when no entry matches.
                        // File.Exists is false for a directory, so such attachments are skipped
                        // without a message.
                        extractedPath = ExtractAttachment(attachmentName, archivePath, Files);
                        if (System.IO.File.Exists(extractedPath))
                        {
                            // The copy keeps only the file-name part of the attachment name, so
                            // two attachments with the same file name share this target and the
                            // later copy overwrites the earlier one.
                            string copyPath = WorkingFolder + StringTable.Get(12) + System.IO.Path.GetFileName(attachmentName);
                            // CopyFile returns the target even when copying fails, which is why
                            // the file is checked again.
                            copyPath = CopyFile(extractedPath, copyPath);
                            if (System.IO.File.Exists(copyPath))
                            {
                                // The attachment is added from the copy, with the original
                                // attachment name as its name.
                                mailMessage.Attachments.Add(new Aspose.Email.Attachment(copyPath, attachmentName));
                            }
                        }
                    } catch (Exception exception)
                    {
                        // A failure on one attachment shows its message in a dialog, and the loop
                        // continues with the next attachment.
                        System.Windows.Forms.MessageBox.Show(exception.Message);
                    }
                }
            }
            // HTML is used when HasHTML equals StringTable.Get(0). ReadEmail strips two tokens
            // from this flag so the comparison sees the bare value.
            if ((item.MessageInfo.HasHTML == StringTable.Get(0)))
            {
                mailMessage.HtmlBody = UnescapeText(item.MessageInfo.HTMLBody);
            }
            else if ((item.MessageInfo.HasRichText == StringTable.Get(0)))
            {
                // The rich-text case and the fallback below both take TextBody, so rich content is
                // imported as plain text.
                mailMessage.Body = UnescapeText(item.MessageInfo.TextBody);
            }
            else
            {
                mailMessage.Body = UnescapeText(item.MessageInfo.TextBody);
            }
            // Converts the assembled MailMessage, including headers, body and attachments, into
            // the MapiMessage that is returned.
            message = Aspose.Email.Mapi.MapiMessage.FromMailMessage(mailMessage);
            // The message class is overwritten with StringTable.Get(144) after conversion.
            message.MessageClass = StringTable.Get(144);
            // Delivery and client-submit times both come from the Date header, which was written
            // from ReceivedTime.
            message.DeliveryTime = mailMessage.Date;
            message.ClientSubmitTime = mailMessage.Date;
            return message;
        }

        /// <summary>
        /// Creates the directory only when it is missing.
        /// </summary>
        private void EnsureDirectory(string path)
        {
            bool exists = System.IO.Directory.Exists(path);
            if ((exists == false))
            {
                System.IO.Directory.CreateDirectory(path);
            }
        }

        /// <summary>
        /// Copies a file by reading it wholly into memory and writing it out, replacing any
        /// existing target. It returns target in every case, so callers must check that the file
        /// exists.
        /// </summary>
        public string CopyFile(string source, string target)
        {
            try
            {
                using (System.IO.FileStream input = new System.IO.FileStream(source, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    try
                    {
                        byte[] buffer = new byte[input.Length];
                        // The loop handles short reads. For example, a 10-byte file read as 6 and
                        // then 4 bytes ends with offset 10 and remaining 0.
                        int remaining = ((int) input.Length);
                        int offset = 0;
                        while ((remaining > 0))
                        {
                            int read = input.Read(buffer, offset, remaining);
                            if ((read == 0))
                            {
                                // A zero-byte read ends the loop early, and the bytes not reached
                                // stay zero in the buffer.
                                break;
                            }
                            offset = (offset + read);
                            remaining = (remaining - read);
                        }
                        // The full buffer length is written, not the number of bytes actually
                        // read.
                        remaining = buffer.Length;
                        // FileMode.Create truncates an existing target, so the copy replaces it.
                        using (System.IO.FileStream output = new System.IO.FileStream(target, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                        {
                            output.Write(buffer, 0, remaining);
                        }
                    } catch {}
                }
            } catch {}
            return target;
        }

        /// <summary>
        /// Finds the first entry in fileList whose archive path matches archivePath, extracts it
        /// under WorkingFolder unless it is already there, and returns its full path. It returns
        /// WorkingFolder itself when nothing matches, when the entry resolves outside
        /// WorkingFolder, or when any step throws.
        /// </summary>
        public string ExtractAttachment(string attachmentName, string archivePath, List<OLMFileInfo> fileList)
        {
            // Starts as the fallback result, so every early exit returns the working folder.
            string path = WorkingFolder;
            try
            {
                foreach(OLMFileInfo file in fileList)
                {
                    // Both sides drop backslashes and StringTable.Get(164), and the entry side
                    // also drops a fixed archive-name literal, so paths are compared with their
                    // separators removed. For example, "a\bc" and "ab\c" both reduce to "abc" and
                    // match, assuming neither contains the table text.
                    if (((file.FullFilePath.Replace("Outlook for Mac Archive", "").Replace("\\", "").Replace(StringTable.Get(164), "") 
                                == archivePath.Replace("\\", "").Replace(StringTable.Get(164), ""))))
                    {
                        // Backslashes in the entry name are converted to the platform separator
                        // before the local path is built.
                        string entryPath = file.entry.FileName.Replace('\\', System.IO.Path.DirectorySeparatorChar);
                        // GetFullPath resolves ".." segments, so an entry that would land outside
                        // the working folder fails this prefix check, and the search stops with
                        // WorkingFolder as the result.
                        if ((System.IO.Path.GetFullPath(path + StringTable.Get(12) + entryPath).StartsWith(System.IO.Path.GetFullPath(path + StringTable.Get(12))) == false))
                        {
                            // Stops the whole search instead of trying later entries.
                            break;
                        }
                        try
                        {
                            if (System.IO.Directory.Exists(path + StringTable.Get(12) + entryPath))
                            {
                                // A directory occupying the target name is removed first.
                                // Directory.Delete without recursion throws if that directory is
                                // not empty, which ends the search with WorkingFolder.
                                System.IO.Directory.Delete(path + StringTable.Get(12) + entryPath);
                            }
                            // An already extracted file is reused, so an attachment shared by
                            // several messages is extracted only once.
                            if ((System.IO.File.Exists(path + StringTable.Get(12) + entryPath) == false))
                            {
                                // ExtractFiles writes the entry under WorkingFolder with its
                                // archive path, which is the same path built here.
                                Extractor.ExtractFiles(WorkingFolder, file.entry.FileName);
                            }
                            // The path is returned even if extraction produced no file; callers
                            // check File.Exists.
                            path = (path + (StringTable.Get(12) + entryPath));
                            break;
                        } catch (System.Exception)
                        {
                            // Any I/O or extraction error also stops the search and keeps the
                            // fallback result.
                            break;
                        }
                    }
                }
            } catch (System.Exception)
            {
            }
            return path;
        }

        /// <summary>
        /// Parses a date string with the shared format after one substitution. A null or empty
        /// value returns the current local time. An unreadable value throws FormatException, which
        /// each caller handles differently.
        /// </summary>
        public System.DateTime ParseDate(string value)
        {
            if ((string.IsNullOrEmpty(value) == false))
            {
                // The StringTable.Get(170) text is replaced by StringTable.Get(176) before
                // parsing.
                value = value.Replace(StringTable.Get(170), StringTable.Get(176));
                // Resetting the pattern on every call ensures LongTimePattern is always
                // timePattern at parse time, whatever was set before.
                dateTimeFormat.LongTimePattern = timePattern;
                return System.DateTime.Parse(value, dateTimeFormat);
            }
            else
            {
                // Missing input yields DateTime.Now, a local time that differs on every call.
                return System.DateTime.Now;
            }
        }

        /// <summary>
        /// Collects each child element whose name equals StringTable.Get(182) as an Attachments
        /// record holding all its attributes; other children are ignored. XName.ToString includes a
        /// {namespace} prefix when the element has one, so matching here and in the other readers
        /// requires the table entry to include it.
        /// </summary>
        public List<Attachments> ReadAttachments(System.Xml.Linq.XElement element)
        {
            List<Attachments> attachments = new List<Attachments>();
            foreach(System.Xml.Linq.XElement child in element.Elements())
            {
                string name = child.Name.ToString();
                if ((name == StringTable.Get(182)))
                {
                    // The attachment keeps every attribute as a name-value pair. ConvertMessage
                    // and LoadMessage later pick the name and archive path out of this list.
                    List<NodeAttibute> attributes = ReadAttributes(child);
                    Attachments attachment = new Attachments();
                    attachment.Attachment = attributes;
                    attachments.Add(attachment);
                }
            }
            return attachments;
        }

        /// <summary>
        /// Copies every attribute of the element, in document order, as a name-value pair. Names
        /// use LocalName, so any namespace on the attribute is dropped, unlike in the element-name
        /// comparisons elsewhere.
        /// </summary>
        public List<NodeAttibute> ReadAttributes(System.Xml.Linq.XElement element)
        {
            List<NodeAttibute> attributes = new List<NodeAttibute>();
            foreach(System.Xml.Linq.XAttribute attribute in element.Attributes())
            {
                NodeAttibute node = new NodeAttibute();
                node.Name = attribute.Name.LocalName;
                node.Value = attribute.Value;
                attributes.Add(node);
            }
            return attributes;
        }

        /// <summary>
        /// Turns child address elements into OLMEmailAddress records. Three element names are
        /// accepted: the first two share one set of attribute keys and the third uses its own. Each
        /// accepted child yields a record even when none of its attributes match, leaving those
        /// fields unset.
        /// </summary>
        public List<OLMEmailAddress> ReadEmailAddresses(System.Xml.Linq.XElement element)
        {
            List<OLMEmailAddress> addresses = new List<OLMEmailAddress>();
            foreach(System.Xml.Linq.XElement child in element.Elements())
            {
                string name = child.Name.ToString();
                // Attribute names here are compared case-sensitively, unlike the lowercased
                // comparison used for attachments.
                if ((name == StringTable.Get(220)))
                {
                    List<NodeAttibute> attributes = ReadAttributes(child);
                    OLMEmailAddress address = new OLMEmailAddress();
                    foreach(NodeAttibute attribute in attributes)
                    {
                        if ((attribute.Name == StringTable.Get(248)))
                        {
                            // A repeated attribute name overwrites the earlier value.
                            address.type = attribute.Value;
                        }
                        else if ((attribute.Name == StringTable.Get(304)))
                        {
                            address.Address = attribute.Value;
                        }
                        else if ((attribute.Name == StringTable.Get(366)))
                        {
                            address.Name = attribute.Value;
                        }
                    }
                    // Records are added in document order. This matters to ConvertContact, which
                    // keeps only the first address.
                    addresses.Add(address);
                }
                else if ((name == StringTable.Get(422)))
                {
                    List<NodeAttibute> attributes = ReadAttributes(child);
                    OLMEmailAddress address = new OLMEmailAddress();
                    foreach(NodeAttibute attribute in attributes)
                    {
                        if ((attribute.Name == StringTable.Get(248)))
                        {
                            address.type = attribute.Value;
                        }
                        else if ((attribute.Name == StringTable.Get(304)))
                        {
                            address.Address = attribute.Value;
                        }
                        else if ((attribute.Name == StringTable.Get(366)))
                        {
                            address.Name = attribute.Value;
                        }
                    }
                    addresses.Add(address);
                }
                else if ((name == StringTable.Get(464)))
                {
                    // The third element form reads type, address and name from
                    // StringTable.Get(506), StringTable.Get(556) and StringTable.Get(612).
                    List<NodeAttibute> attributes = ReadAttributes(child);
                    OLMEmailAddress address = new OLMEmailAddress();
                    foreach(NodeAttibute attribute in attributes)
                    {
                        if ((attribute.Name == StringTable.Get(506)))
                        {
                            address.type = attribute.Value;
                        }
                        else if ((attribute.Name == StringTable.Get(556)))
                        {
                            address.Address = attribute.Value;
                        }
                        else if ((attribute.Name == StringTable.Get(612)))
                        {
                            address.Name = attribute.Value;
                        }
                    }
                    addresses.Add(address);
                }
            }
            return addresses;
        }

        /// <summary>
        /// Copies the children of an e-mail element into an EmailInfoData by element name. Text
        /// values are taken raw, and address lists are read only from children that have elements.
        /// An element name that appears twice keeps its last value, and unrecognised names are
        /// ignored.
        /// </summary>
        public EmailInfoData ReadEmail(System.Xml.Linq.XElement element)
        {
            EmailInfoData email = new EmailInfoData();
            foreach(System.Xml.Linq.XElement child in element.Elements())
            {
                string name = child.Name.ToString();
                // Shared by the two flag branches, which clean their values the same way.
                string flag;
                if (name == StringTable.Get(662))
                {
                    if (child.HasElements)
                    {
                        // A child without nested elements leaves EmailAttachments unassigned by
                        // this method. ConvertMessage checks it for null before use.
                        email.EmailAttachments = ReadAttachments(child);
                    }
                }
                else if (name == StringTable.Get(722))
                {
                    // XElement.Value joins the text of all descendants, so nested markup inside a
                    // body element is flattened to its text.
                    email.TextBody = child.Value;
                }
                else if (name == StringTable.Get(762))
                {
                    if (child.HasElements)
                    {
                        // Sender, reply-to and recipient lists all go through ReadEmailAddresses,
                        // so they accept the same three address element forms.
                        email.FromEmailAddress = ReadEmailAddresses(child);
                    }
                }
                else if (name == StringTable.Get(820))
                {
                    email.FlagStatus = child.Value;
                }
                else if (name == StringTable.Get(878))
                {
                    email.HTMLBody = child.Value;
                }
                else if (name == StringTable.Get(926))
                {
                    email.ModDate = child.Value;
                }
                else if (name == StringTable.Get(972))
                {
                    // ReceivedTime later becomes the Date header in ConvertMessage.
                    email.ReceivedTime = child.Value;
                }
                else if (name == StringTable.Get(1028))
                {
                    email.SentTime = child.Value;
                }
                else if (name == StringTable.Get(1076))
                {
                    email.CompletedDateTime = child.Value;
                }
                else if (name == StringTable.Get(1142))
                {
                    email.DueDateTime = child.Value;
                }
                else if (name == StringTable.Get(1196))
                {
                    email.StartDateTime = child.Value;
                }
                else if (name == StringTable.Get(1254))
                {
                    email.ReminderDateTime = child.Value;
                }
                else if (name == StringTable.Get(1318))
                {
                    email.ReceivedRepresentingName = child.Value;
                }
                else if (name == StringTable.Get(1398))
                {
                    // The subject is stored still escaped; ConvertMessage unescapes it.
                    email.Subject = child.Value;
                }
                else if (name == StringTable.Get(1444))
                {
                    email.Topic = child.Value;
                }
                else if (name == StringTable.Get(1498))
                {
                    if (child.HasElements)
                    {
                        email.CcEmailAddress = ReadEmailAddresses(child);
                    }
                }
                else if (name == StringTable.Get(1552))
                {
                    if (child.HasElements)
                    {
                        email.ToEmailAddress = ReadEmailAddresses(child);
                    }
                }
                else if (name == StringTable.Get(1606))
                {
                    if (child.HasElements)
                    {
                        email.BCCEmailAddress = ReadEmailAddresses(child);
                    }
                }
                else if (name == StringTable.Get(1662))
                {
                    if (child.HasElements)
                    {
                        email.ReplyToAddresses = ReadEmailAddresses(child);
                    }
                }
                else if (name == StringTable.Get(1726))
                {
                    if (child.HasElements)
                    {
                        email.SenderAddress = ReadEmailAddresses(child);
                    }
                }
                else if (name == StringTable.Get(1784))
                {
                    email.CalendarAcceptStatus = child.Value;
                }
                else if (name == StringTable.Get(1854))
                {
                    email.ReplyTo = child.Value;
                }
                else if (name == StringTable.Get(1904))
                {
                    flag = child.Value;
                    // StringTable.Get(2412) and StringTable.Get(2420) are removed so that
                    // ConvertMessage can compare what remains with StringTable.Get(0).
                    flag = flag.Replace(StringTable.Get(2412), "");
                    flag = flag.Replace(StringTable.Get(2420), "");
                    email.HasHTML = flag;
                }
                else if (name == StringTable.Get(1948))
                {
                    flag = child.Value;
                    flag = flag.Replace(StringTable.Get(2412), "");
                    flag = flag.Replace(StringTable.Get(2420), "");
                    email.HasRichText = flag;
                }
                else if (name == StringTable.Get(2000))
                {
                    // Status flags such as this one are kept as raw text; only the HTML and
                    // rich-text flags are cleaned.
                    email.IsRead = child.Value;
                }
                else if (name == StringTable.Get(2042))
                {
                    email.Encoding = child.Value;
                }
                else if (name == StringTable.Get(2104))
                {
                    email.Priority = child.Value;
                }
                else if (name == StringTable.Get(2150))
                {
                    email.WasSent = child.Value;
                }
                else if (name == StringTable.Get(2194))
                {
                    email.IsCalendarMessage = child.Value;
                }
                else if (name == StringTable.Get(2252))
                {
                    email.IsMeeting = child.Value;
                }
                else if (name == StringTable.Get(2294))
                {
                    email.IsOutgoing = child.Value;
                }
                else if (name == StringTable.Get(2338))
                {
                    email.IsOutgoingMeetingResponse = child.Value;
                }
            }
            return email;
        }

        /// <summary>
        /// Copies the children of a contact element into a ContactInfoData by element name. Every
        /// text field is stored as null when its element is empty, so an empty element and a
        /// missing one look the same. Address lists are read only from children that have elements.
        /// </summary>
        public ContactInfoData ReadContact(System.Xml.Linq.XElement element)
        {
            ContactInfoData contact = new ContactInfoData();
            foreach(System.Xml.Linq.XElement child in element.Elements())
            {
                string name = child.Name.ToString();
                if (name == StringTable.Get(2428))
                {
                    if (child.HasElements)
                    {
                        contact.OPFContactCopyDefaultEmailAddress = ReadEmailAddresses(child);
                    }
                }
                else if (name == StringTable.Get(2498))
                {
                    if (child.HasElements)
                    {
                        contact.OPFContactCopyDefaultIMAddress = ReadEmailAddresses(child);
                    }
                }
                else if (name == StringTable.Get(2562))
                {
                    if (child.HasElements)
                    {
                        // Every address-list branch goes through ReadEmailAddresses, so all of
                        // them accept the same three element forms.
                        contact.OPFContactCopyEmailAddressList = ReadEmailAddresses(child);
                    }
                }
                else if (name == StringTable.Get(2626))
                {
                    if (child.HasElements)
                    {
                        contact.OPFContactCopyEmailAddressList1 = ReadEmailAddresses(child);
                    }
                }
                else if (name == StringTable.Get(2692))
                {
                    if (child.HasElements)
                    {
                        contact.OPFContactCopyEmailAddressList2 = ReadEmailAddresses(child);
                    }
                }
                else if (name == StringTable.Get(2758))
                {
                    if (child.HasElements)
                    {
                        contact.OPFContactCopyIMAddressList = ReadEmailAddresses(child);
                    }
                }
                else if (name == StringTable.Get(2816))
                {
                    contact.OPFContactCopyDueDateTime = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyDueDateTime))
                    {
                        // Empty text becomes null; the same rule is applied to each scalar field
                        // in this method.
                        contact.OPFContactCopyDueDateTime = null;
                    }
                }
                else if (name == StringTable.Get(2870))
                {
                    contact.OPFContactCopyStartDateTime = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyStartDateTime))
                    {
                        contact.OPFContactCopyStartDateTime = null;
                    }
                }
                else if (name == StringTable.Get(2928))
                {
                    // Anniversary and birthday stay raw strings here; ConvertContact parses them
                    // with ParseDate, outside any try.
                    contact.OPFContactCopyAnniversary = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyAnniversary))
                    {
                        contact.OPFContactCopyAnniversary = null;
                    }
                }
                else if (name == StringTable.Get(2982))
                {
                    // Phone values are stored as written; ConvertContact decides which ones are
                    // unescaped.
                    contact.OPFContactCopyAssistantPhone = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyAssistantPhone))
                    {
                        contact.OPFContactCopyAssistantPhone = null;
                    }
                }
                else if (name == StringTable.Get(3042))
                {
                    contact.OPFContactCopyAstrologySign = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyAstrologySign))
                    {
                        contact.OPFContactCopyAstrologySign = null;
                    }
                }
                else if (name == StringTable.Get(3100))
                {
                    contact.OPFContactCopyBloodType = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyBloodType))
                    {
                        contact.OPFContactCopyBloodType = null;
                    }
                }
                else if (name == StringTable.Get(3150))
                {
                    contact.OPFContactCopyBusinessFax = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyBusinessFax))
                    {
                        contact.OPFContactCopyBusinessFax = null;
                    }
                }
                else if (name == StringTable.Get(3204))
                {
                    contact.OPFContactCopyBusinessHomePage = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyBusinessHomePage))
                    {
                        contact.OPFContactCopyBusinessHomePage = null;
                    }
                }
                else if (name == StringTable.Get(3268))
                {
                    contact.OPFContactCopyBusinessPhone2 = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyBusinessPhone2))
                    {
                        contact.OPFContactCopyBusinessPhone2 = null;
                    }
                }
                else if (name == StringTable.Get(3328))
                {
                    // Permission flags are stored as text, not converted to booleans.
                    contact.OPFContactCanDelete = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCanDelete))
                    {
                        contact.OPFContactCanDelete = null;
                    }
                }
                else if (name == StringTable.Get(3370))
                {
                    contact.OPFContactCanEdit = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCanEdit))
                    {
                        contact.OPFContactCanEdit = null;
                    }
                }
                else if (name == StringTable.Get(3408))
                {
                    contact.OPFContactCopyAge = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyAge))
                    {
                        contact.OPFContactCopyAge = null;
                    }
                }
                else if (name == StringTable.Get(3446))
                {
                    contact.OPFContactCopyBirthday = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyBirthday))
                    {
                        contact.OPFContactCopyBirthday = null;
                    }
                }
                else if (name == StringTable.Get(3494))
                {
                    contact.OPFContactCopyBusinessCity = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyBusinessCity))
                    {
                        contact.OPFContactCopyBusinessCity = null;
                    }
                }
                else if (name == StringTable.Get(3550))
                {
                    contact.OPFContactCopyBusinessCompany = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyBusinessCompany))
                    {
                        contact.OPFContactCopyBusinessCompany = null;
                    }
                }
                else if (name == StringTable.Get(3612))
                {
                    contact.OPFContactCopyBusinessPhone = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyBusinessPhone))
                    {
                        contact.OPFContactCopyBusinessPhone = null;
                    }
                }
                else if (name == StringTable.Get(3670))
                {
                    contact.OPFContactCopyCellPhone = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyCellPhone))
                    {
                        contact.OPFContactCopyCellPhone = null;
                    }
                }
                else if (name == StringTable.Get(3720))
                {
                    contact.OPFContactCopyBusinessCountry = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyBusinessCountry))
                    {
                        contact.OPFContactCopyBusinessCountry = null;
                    }
                }
                else if (name == StringTable.Get(3782))
                {
                    contact.OPFContactCopyBusinessDepartment = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyBusinessDepartment))
                    {
                        contact.OPFContactCopyBusinessDepartment = null;
                    }
                }
                else if (name == StringTable.Get(3850))
                {
                    contact.OPFContactCopyBusinessOffice = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyBusinessOffice))
                    {
                        contact.OPFContactCopyBusinessOffice = null;
                    }
                }
                else if (name == StringTable.Get(3910))
                {
                    contact.OPFContactCopyBusinessState = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyBusinessState))
                    {
                        contact.OPFContactCopyBusinessState = null;
                    }
                }
                else if (name == StringTable.Get(3968))
                {
                    contact.OPFContactCopyBusinessStreetAddress = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyBusinessStreetAddress))
                    {
                        contact.OPFContactCopyBusinessStreetAddress = null;
                    }
                }
                else if (name == StringTable.Get(4042))
                {
                    contact.OPFContactCopyBusinessTitle = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyBusinessTitle))
                    {
                        contact.OPFContactCopyBusinessTitle = null;
                    }
                }
                else if (name == StringTable.Get(4100))
                {
                    contact.OPFContactCopyBusinessZip = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyBusinessZip))
                    {
                        contact.OPFContactCopyBusinessZip = null;
                    }
                }
                else if (name == StringTable.Get(4154))
                {
                    // The contact image element is kept as its raw text value.
                    contact.OPFContactCopyContactImage = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyContactImage))
                    {
                        contact.OPFContactCopyContactImage = null;
                    }
                }
                else if (name == StringTable.Get(4210))
                {
                    contact.OPFContactCopyDisplayName = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyDisplayName))
                    {
                        contact.OPFContactCopyDisplayName = null;
                    }
                }
                else if (name == StringTable.Get(4264))
                {
                    contact.OPFContactCopyFirstName = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyFirstName))
                    {
                        contact.OPFContactCopyFirstName = null;
                    }
                }
                else if (name == StringTable.Get(4314))
                {
                    contact.OPFContactCopyLastName = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyLastName))
                    {
                        contact.OPFContactCopyLastName = null;
                    }
                }
                else if (name == StringTable.Get(4362))
                {
                    contact.OPFContactCopyModDate = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyModDate))
                    {
                        contact.OPFContactCopyModDate = null;
                    }
                }
                else if (name == StringTable.Get(4408))
                {
                    // Notes and NotesPlain are read separately; ConvertContact lets the plain one
                    // win.
                    contact.OPFContactCopyNotes = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyNotes))
                    {
                        contact.OPFContactCopyNotes = null;
                    }
                }
                else if (name == StringTable.Get(4450))
                {
                    contact.OPFContactCopyNotesPlain = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyNotesPlain))
                    {
                        contact.OPFContactCopyNotesPlain = null;
                    }
                }
                else if (name == StringTable.Get(4502))
                {
                    contact.OPFContactGetFlagStatus = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactGetFlagStatus))
                    {
                        contact.OPFContactGetFlagStatus = null;
                    }
                }
                else if (name == StringTable.Get(4552))
                {
                    contact.OPFContactIsJapaneseContact = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactIsJapaneseContact))
                    {
                        contact.OPFContactIsJapaneseContact = null;
                    }
                }
                else if (name == StringTable.Get(4610))
                {
                    contact.OPFContactType = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactType))
                    {
                        contact.OPFContactType = null;
                    }
                }
                else if (name == StringTable.Get(4642))
                {
                    contact.OPFContactCopyHomeCity = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyHomeCity))
                    {
                        contact.OPFContactCopyHomeCity = null;
                    }
                }
                else if (name == StringTable.Get(4690))
                {
                    contact.OPFContactCopyHomeCountry = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyHomeCountry))
                    {
                        contact.OPFContactCopyHomeCountry = null;
                    }
                }
                else if (name == StringTable.Get(4744))
                {
                    contact.OPFContactCopyHomeState = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyHomeState))
                    {
                        contact.OPFContactCopyHomeState = null;
                    }
                }
                else if (name == StringTable.Get(4794))
                {
                    contact.OPFContactCopyHomeStreetAddress = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyHomeStreetAddress))
                    {
                        contact.OPFContactCopyHomeStreetAddress = null;
                    }
                }
                else if (name == StringTable.Get(4860))
                {
                    contact.OPFContactCopyHomeZip = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyHomeZip))
                    {
                        contact.OPFContactCopyHomeZip = null;
                    }
                }
                else if (name == StringTable.Get(4906))
                {
                    // Children arrive as one text value, which ConvertContact stores as the first
                    // child entry.
                    contact.OPFContactCopyChildren = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyChildren))
                    {
                        contact.OPFContactCopyChildren = null;
                    }
                }
                else if (name == StringTable.Get(4954))
                {
                    // Custom data, dates and phones are kept as raw text only.
                    contact.OPFContactCopyCustom1Data = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyCustom1Data))
                    {
                        contact.OPFContactCopyCustom1Data = null;
                    }
                }
                else if (name == StringTable.Get(5008))
                {
                    contact.OPFContactCopyCustom2Data = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyCustom2Data))
                    {
                        contact.OPFContactCopyCustom2Data = null;
                    }
                }
                else if (name == StringTable.Get(5062))
                {
                    contact.OPFContactCopyCustom3Data = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyCustom3Data))
                    {
                        contact.OPFContactCopyCustom3Data = null;
                    }
                }
                else if (name == StringTable.Get(5116))
                {
                    contact.OPFContactCopyCustom4Data = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyCustom4Data))
                    {
                        contact.OPFContactCopyCustom4Data = null;
                    }
                }
                else if (name == StringTable.Get(5170))
                {
                    contact.OPFContactCopyCustom5Data = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyCustom5Data))
                    {
                        contact.OPFContactCopyCustom5Data = null;
                    }
                }
                else if (name == StringTable.Get(5224))
                {
                    contact.OPFContactCopyCustomDate1 = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyCustomDate1))
                    {
                        contact.OPFContactCopyCustomDate1 = null;
                    }
                }
                else if (name == StringTable.Get(5278))
                {
                    contact.OPFContactCopyCustomDate2 = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyCustomDate2))
                    {
                        contact.OPFContactCopyCustomDate2 = null;
                    }
                }
                else if (name == StringTable.Get(5332))
                {
                    contact.OPFContactCopyCustomDate3 = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyCustomDate3))
                    {
                        contact.OPFContactCopyCustomDate3 = null;
                    }
                }
                else if (name == StringTable.Get(5386))
                {
                    contact.OPFContactCopyCustomPhone1 = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyCustomPhone1))
                    {
                        contact.OPFContactCopyCustomPhone1 = null;
                    }
                }
                else if (name == StringTable.Get(5442))
                {
                    contact.OPFContactCopyCustomPhone2 = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyCustomPhone2))
                    {
                        contact.OPFContactCopyCustomPhone2 = null;
                    }
                }
                else if (name == StringTable.Get(5498))
                {
                    contact.OPFContactCopyCustomPhone3 = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyCustomPhone3))
                    {
                        contact.OPFContactCopyCustomPhone3 = null;
                    }
                }
                else if (name == StringTable.Get(5554))
                {
                    contact.OPFContactCopyCustomPhone4 = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyCustomPhone4))
                    {
                        contact.OPFContactCopyCustomPhone4 = null;
                    }
                }
                else if (name == StringTable.Get(5610))
                {
                    contact.OPFContactCopyFuriganaChildrensNames = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyFuriganaChildrensNames))
                    {
                        contact.OPFContactCopyFuriganaChildrensNames = null;
                    }
                }
                else if (name == StringTable.Get(5686))
                {
                    contact.OPFContactCopyHomeFax = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyHomeFax))
                    {
                        contact.OPFContactCopyHomeFax = null;
                    }
                }
                else if (name == StringTable.Get(5732))
                {
                    contact.OPFContactCopyHomePhone = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyHomePhone))
                    {
                        contact.OPFContactCopyHomePhone = null;
                    }
                }
                else if (name == StringTable.Get(5782))
                {
                    contact.OPFContactCopyHomePhone2 = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyHomePhone2))
                    {
                        contact.OPFContactCopyHomePhone2 = null;
                    }
                }
                else if (name == StringTable.Get(5834))
                {
                    contact.OPFContactCopyHomeWebPage = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyHomeWebPage))
                    {
                        contact.OPFContactCopyHomeWebPage = null;
                    }
                }
                else if (name == StringTable.Get(5888))
                {
                    contact.OPFContactCopyInterests = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyInterests))
                    {
                        contact.OPFContactCopyInterests = null;
                    }
                }
                else if (name == StringTable.Get(5938))
                {
                    contact.OPFContactCopyMiddleName = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyMiddleName))
                    {
                        contact.OPFContactCopyMiddleName = null;
                    }
                }
                else if (name == StringTable.Get(5990))
                {
                    contact.OPFContactCopyNickName = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyNickName))
                    {
                        contact.OPFContactCopyNickName = null;
                    }
                }
                else if (name == StringTable.Get(6038))
                {
                    contact.OPFContactCopyOtherCity = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyOtherCity))
                    {
                        contact.OPFContactCopyOtherCity = null;
                    }
                }
                else if (name == StringTable.Get(6088))
                {
                    contact.OPFContactCopyOtherCountry = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyOtherCountry))
                    {
                        contact.OPFContactCopyOtherCountry = null;
                    }
                }
                else if (name == StringTable.Get(6144))
                {
                    contact.OPFContactCopyOtherFax = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyOtherFax))
                    {
                        contact.OPFContactCopyOtherFax = null;
                    }
                }
                else if (name == StringTable.Get(6192))
                {
                    contact.OPFContactCopyOtherPhone = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyOtherPhone))
                    {
                        contact.OPFContactCopyOtherPhone = null;
                    }
                }
                else if (name == StringTable.Get(6244))
                {
                    contact.OPFContactCopyOtherState = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyOtherState))
                    {
                        contact.OPFContactCopyOtherState = null;
                    }
                }
                else if (name == StringTable.Get(6296))
                {
                    contact.OPFContactCopyOtherStreetAddress = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyOtherStreetAddress))
                    {
                        contact.OPFContactCopyOtherStreetAddress = null;
                    }
                }
                else if (name == StringTable.Get(6364))
                {
                    contact.OPFContactCopyOtherZip = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyOtherZip))
                    {
                        contact.OPFContactCopyOtherZip = null;
                    }
                }
                else if (name == StringTable.Get(6412))
                {
                    contact.OPFContactCopyPager = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyPager))
                    {
                        contact.OPFContactCopyPager = null;
                    }
                }
                else if (name == StringTable.Get(6454))
                {
                    contact.OPFContactCopyRadioPhone = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyRadioPhone))
                    {
                        contact.OPFContactCopyRadioPhone = null;
                    }
                }
                else if (name == StringTable.Get(6506))
                {
                    // ConvertContact writes this suffix value into NameInfo.Initials.
                    contact.OPFContactCopySetNameSuffix = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopySetNameSuffix))
                    {
                        contact.OPFContactCopySetNameSuffix = null;
                    }
                }
                else if (name == StringTable.Get(6564))
                {
                    contact.OPFContactCopySpousesName = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopySpousesName))
                    {
                        contact.OPFContactCopySpousesName = null;
                    }
                }
                else if (name == StringTable.Get(6618))
                {
                    // Both this title and the business title are kept; ConvertContact applies this
                    // one last.
                    contact.OPFContactCopyTitle = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCopyTitle))
                    {
                        contact.OPFContactCopyTitle = null;
                    }
                }
                else if (name == StringTable.Get(6660))
                {
                    contact.OPFContactCustomData5 = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCustomData5))
                    {
                        contact.OPFContactCustomData5 = null;
                    }
                }
                else if (name == StringTable.Get(6706))
                {
                    contact.OPFContactCustomData6 = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCustomData6))
                    {
                        contact.OPFContactCustomData6 = null;
                    }
                }
                else if (name == StringTable.Get(6752))
                {
                    contact.OPFContactCustomData7 = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCustomData7))
                    {
                        contact.OPFContactCustomData7 = null;
                    }
                }
                else if (name == StringTable.Get(6798))
                {
                    contact.OPFContactCustomData8 = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactCustomData8))
                    {
                        contact.OPFContactCustomData8 = null;
                    }
                }
                else if (name == StringTable.Get(6844))
                {
                    contact.OPFContactMainPhone = child.Value;
                    if (string.IsNullOrEmpty(contact.OPFContactMainPhone))
                    {
                        contact.OPFContactMainPhone = null;
                    }
                }
            }
            return contact;
        }

        /// <summary>
        /// Copies the children of an appointment element into an AppointmentInfoData by element
        /// name. Empty text is stored as null, and the attendee list is read only when its child
        /// has elements.
        /// </summary>
        public AppointmentInfoData ReadAppointment(System.Xml.Linq.XElement element)
        {
            AppointmentInfoData appointment = new AppointmentInfoData();
            foreach(System.Xml.Linq.XElement child in element.Elements())
            {
                string name = child.Name.ToString();
                if (name == StringTable.Get(6886))
                {
                    if (child.HasElements)
                    {
                        // Each attendee becomes an OLMEmailAddress, and ConvertAppointment adds
                        // them all as MAPI_TO recipients.
                        appointment.OPFCalendarEventCopyAttendeeList = ReadEmailAddresses(child);
                    }
                }
                else if (name == StringTable.Get(6954))
                {
                    // Stored as one string; ConvertAppointment uses it as both the address and the
                    // name of the organizer.
                    appointment.OPFCalendarEventCopyOrganizer = child.Value;
                    if (string.IsNullOrEmpty(appointment.OPFCalendarEventCopyOrganizer))
                    {
                        appointment.OPFCalendarEventCopyOrganizer = null;
                    }
                }
                else if (name == StringTable.Get(7016))
                {
                    appointment.OPFCalendarEventCopyDescription = child.Value;
                    if (string.IsNullOrEmpty(appointment.OPFCalendarEventCopyDescription))
                    {
                        appointment.OPFCalendarEventCopyDescription = null;
                    }
                }
                else if (name == StringTable.Get(7082))
                {
                    appointment.OPFCalendarEventCopyDescriptionPlain = child.Value;
                    if (string.IsNullOrEmpty(appointment.OPFCalendarEventCopyDescriptionPlain))
                    {
                        appointment.OPFCalendarEventCopyDescriptionPlain = null;
                    }
                }
                else if (name == StringTable.Get(6844))
                {
                    appointment.InvitationsHaveBeenSent = child.Value;
                    if (string.IsNullOrEmpty(appointment.InvitationsHaveBeenSent))
                    {
                        appointment.InvitationsHaveBeenSent = null;
                    }
                }
                else if (name == StringTable.Get(7158))
                {
                    appointment.OPFCalendarEventAllowNewTimeProposal = child.Value;
                    if (string.IsNullOrEmpty(appointment.OPFCalendarEventAllowNewTimeProposal))
                    {
                        appointment.OPFCalendarEventAllowNewTimeProposal = null;
                    }
                }
                else if (name == StringTable.Get(7234))
                {
                    appointment.OPFCalendarEventCopyDismissTime = child.Value;
                    if (string.IsNullOrEmpty(appointment.OPFCalendarEventCopyDismissTime))
                    {
                        appointment.OPFCalendarEventCopyDismissTime = null;
                    }
                }
                else if (name == StringTable.Get(7300))
                {
                    // End and start times stay strings here; ConvertAppointment parses them with
                    // ParseDate, each inside its own try.
                    appointment.OPFCalendarEventCopyEndTime = child.Value;
                    if (string.IsNullOrEmpty(appointment.OPFCalendarEventCopyEndTime))
                    {
                        appointment.OPFCalendarEventCopyEndTime = null;
                    }
                }
                else if (name == StringTable.Get(7358))
                {
                    appointment.OPFCalendarEventCopyEndTimeZone = child.Value;
                    if (string.IsNullOrEmpty(appointment.OPFCalendarEventCopyEndTimeZone))
                    {
                        appointment.OPFCalendarEventCopyEndTimeZone = null;
                    }
                }
                else if (name == StringTable.Get(7424))
                {
                    appointment.OPFCalendarEventCopyFreeBusyStatus = child.Value;
                    if (string.IsNullOrEmpty(appointment.OPFCalendarEventCopyFreeBusyStatus))
                    {
                        appointment.OPFCalendarEventCopyFreeBusyStatus = null;
                    }
                }
                else if (name == StringTable.Get(7496))
                {
                    appointment.OPFCalendarEventCopyModDate = child.Value;
                    if (string.IsNullOrEmpty(appointment.OPFCalendarEventCopyModDate))
                    {
                        appointment.OPFCalendarEventCopyModDate = null;
                    }
                }
                else if (name == StringTable.Get(7554))
                {
                    // Kept as text; ConvertAppointment parses it as an integer and ignores it when
                    // that fails.
                    appointment.OPFCalendarEventCopyReminderDelta = child.Value;
                    if (string.IsNullOrEmpty(appointment.OPFCalendarEventCopyReminderDelta))
                    {
                        appointment.OPFCalendarEventCopyReminderDelta = null;
                    }
                }
                else if (name == StringTable.Get(7624))
                {
                    appointment.OPFCalendarEventCopyStartTime = child.Value;
                    if (string.IsNullOrEmpty(appointment.OPFCalendarEventCopyStartTime))
                    {
                        appointment.OPFCalendarEventCopyStartTime = null;
                    }
                }
                else if (name == StringTable.Get(7686))
                {
                    // ConvertAppointment stores this raw string without date parsing.
                    appointment.OPFCalendarEventCopyReminderTime = child.Value;
                    if (string.IsNullOrEmpty(appointment.OPFCalendarEventCopyReminderTime))
                    {
                        appointment.OPFCalendarEventCopyReminderTime = null;
                    }
                }
                else if (name == StringTable.Get(7754))
                {
                    appointment.OPFCalendarEventCopySummary = child.Value;
                    if (string.IsNullOrEmpty(appointment.OPFCalendarEventCopySummary))
                    {
                        appointment.OPFCalendarEventCopySummary = null;
                    }
                }
                else if (name == StringTable.Get(7812))
                {
                    appointment.OPFCalendarEventCopyTravelTime = child.Value;
                    if (string.IsNullOrEmpty(appointment.OPFCalendarEventCopyTravelTime))
                    {
                        appointment.OPFCalendarEventCopyTravelTime = null;
                    }
                }
                else if (name == StringTable.Get(7876))
                {
                    appointment.OPFCalendarEventCopyUUID = child.Value;
                    if (string.IsNullOrEmpty(appointment.OPFCalendarEventCopyUUID))
                    {
                        appointment.OPFCalendarEventCopyUUID = null;
                    }
                }
                else if (name == StringTable.Get(7928))
                {
                    appointment.OPFCalendarEventGetAcceptStatus = child.Value;
                    if (string.IsNullOrEmpty(appointment.OPFCalendarEventGetAcceptStatus))
                    {
                        appointment.OPFCalendarEventGetAcceptStatus = null;
                    }
                }
                else if (name == StringTable.Get(7994))
                {
                    appointment.OPFCalendarEventGetEndTimeZoneSetToDefault = child.Value;
                    if (string.IsNullOrEmpty(appointment.OPFCalendarEventGetEndTimeZoneSetToDefault))
                    {
                        appointment.OPFCalendarEventGetEndTimeZoneSetToDefault = null;
                    }
                }
                else if (name == StringTable.Get(8082))
                {
                    // Compared later against StringTable.Get(0) to set ReminderSet.
                    appointment.OPFCalendarEventGetHasReminder = child.Value;
                    if (string.IsNullOrEmpty(appointment.OPFCalendarEventGetHasReminder))
                    {
                        appointment.OPFCalendarEventGetHasReminder = null;
                    }
                }
                else if (name == StringTable.Get(8146))
                {
                    appointment.OPFCalendarEventGetIsAllDayEvent = child.Value;
                    if (string.IsNullOrEmpty(appointment.OPFCalendarEventGetIsAllDayEvent))
                    {
                        appointment.OPFCalendarEventGetIsAllDayEvent = null;
                    }
                }
                else if (name == StringTable.Get(8214))
                {
                    appointment.OPFCalendarEventGetIsPrivate = child.Value;
                    if (string.IsNullOrEmpty(appointment.OPFCalendarEventGetIsPrivate))
                    {
                        appointment.OPFCalendarEventGetIsPrivate = null;
                    }
                }
                else if (name == StringTable.Get(8274))
                {
                    // The full ICS text is kept, and ConvertAppointment loads it first as a
                    // complete appointment.
                    appointment.OPFCalendarEventGetStartTimeZoneICSData = child.Value;
                    if (string.IsNullOrEmpty(appointment.OPFCalendarEventGetStartTimeZoneICSData))
                    {
                        appointment.OPFCalendarEventGetStartTimeZoneICSData = null;
                    }
                }
                else if (name == StringTable.Get(8356))
                {
                    appointment.OPFCalendarEventGetStartTimeZoneSetToDefault = child.Value;
                    if (string.IsNullOrEmpty(appointment.OPFCalendarEventGetStartTimeZoneSetToDefault))
                    {
                        appointment.OPFCalendarEventGetStartTimeZoneSetToDefault = null;
                    }
                }
                else if (name == StringTable.Get(8448))
                {
                    appointment.OPFCalendarEventIsRecurring = child.Value;
                    if (string.IsNullOrEmpty(appointment.OPFCalendarEventIsRecurring))
                    {
                        appointment.OPFCalendarEventIsRecurring = null;
                    }
                }
                else if (name == StringTable.Get(8506))
                {
                    appointment.OPFCalendarEventSetIsOwner = child.Value;
                    if (string.IsNullOrEmpty(appointment.OPFCalendarEventSetIsOwner))
                    {
                        appointment.OPFCalendarEventSetIsOwner = null;
                    }
                }
                else if (name == StringTable.Get(8562))
                {
                    // Location is unescaped later, in ConvertAppointment.
                    appointment.OPFCalendarEventCopyLocation = child.Value;
                    if (string.IsNullOrEmpty(appointment.OPFCalendarEventCopyLocation))
                    {
                        appointment.OPFCalendarEventCopyLocation = null;
                    }
                }
                else if (name == StringTable.Get(8622))
                {
                    appointment.OPFCalendarEventCopyStartTimeZone = child.Value;
                    if (string.IsNullOrEmpty(appointment.OPFCalendarEventCopyStartTimeZone))
                    {
                        appointment.OPFCalendarEventCopyStartTimeZone = null;
                    }
                }
                else if (name == StringTable.Get(8692))
                {
                    appointment.OPFCalendarEventCopyOriginalReminderTime = child.Value;
                    if (string.IsNullOrEmpty(appointment.OPFCalendarEventCopyOriginalReminderTime))
                    {
                        appointment.OPFCalendarEventCopyOriginalReminderTime = null;
                    }
                }
                else if (name == StringTable.Get(8776))
                {
                    appointment.OPFCalendarEventCopyRecurrence = child.Value;
                    if (string.IsNullOrEmpty(appointment.OPFCalendarEventCopyRecurrence))
                    {
                        appointment.OPFCalendarEventCopyRecurrence = null;
                    }
                }
            }
            return appointment;
        }

        /// <summary>
        /// Copies the children of a task element into a TaskInfoData by element name, storing empty
        /// text as null. A repeated name keeps its last value.
        /// </summary>
        public TaskInfoData ReadTask(System.Xml.Linq.XElement element)
        {
            TaskInfoData task = new TaskInfoData();
            foreach(System.Xml.Linq.XElement child in element.Elements())
            {
                string name = child.Name.ToString();
                if (name == StringTable.Get(8840))
                {
                    // In ConvertTask the reminder time feeds both ReminderTime and StartDate.
                    task.OPFTaskCopyReminderTime = child.Value;
                    if (string.IsNullOrEmpty(task.OPFTaskCopyReminderTime))
                    {
                        task.OPFTaskCopyReminderTime = null;
                    }
                }
                else if (name == StringTable.Get(8890))
                {
                    task.OPFTaskCopyCompletedDateTime = child.Value;
                    if (string.IsNullOrEmpty(task.OPFTaskCopyCompletedDateTime))
                    {
                        task.OPFTaskCopyCompletedDateTime = null;
                    }
                }
                else if (name == StringTable.Get(8950))
                {
                    task.OPFTaskCopyModDate = child.Value;
                    if (string.IsNullOrEmpty(task.OPFTaskCopyModDate))
                    {
                        task.OPFTaskCopyModDate = null;
                    }
                }
                else if (name == StringTable.Get(8990))
                {
                    task.OPFTaskCopyName = child.Value;
                    if (string.IsNullOrEmpty(task.OPFTaskCopyName))
                    {
                        task.OPFTaskCopyName = null;
                    }
                }
                else if (name == StringTable.Get(9024))
                {
                    task.OPFTaskCopyNote = child.Value;
                    if (string.IsNullOrEmpty(task.OPFTaskCopyNote))
                    {
                        task.OPFTaskCopyNote = null;
                    }
                }
                else if (name == StringTable.Get(9058))
                {
                    // ConvertTask lets the plain note override the rich one.
                    task.OPFTaskCopyNotePlain = child.Value;
                    if (string.IsNullOrEmpty(task.OPFTaskCopyNotePlain))
                    {
                        task.OPFTaskCopyNotePlain = null;
                    }
                }
                else if (name == StringTable.Get(9102))
                {
                    task.OPFTaskGetPriority = child.Value;
                    if (string.IsNullOrEmpty(task.OPFTaskGetPriority))
                    {
                        task.OPFTaskGetPriority = null;
                    }
                }
                else if (name == StringTable.Get(9142))
                {
                    // Parsed last in ConvertTask, so a failure there affects no other field.
                    task.OPFTaskCopyDueDateTime = child.Value;
                    if (string.IsNullOrEmpty(task.OPFTaskCopyDueDateTime))
                    {
                        task.OPFTaskCopyDueDateTime = null;
                    }
                }
            }
            return task;
        }

        /// <summary>
        /// Copies the creation date, modification date, text and title of a note element into a
        /// NoteInfoData, storing empty text as null. ConvertNote reads the text and title.
        /// </summary>
        public NoteInfoData ReadNote(System.Xml.Linq.XElement element)
        {
            NoteInfoData note = new NoteInfoData();
            foreach(System.Xml.Linq.XElement child in element.Elements())
            {
                string name = child.Name.ToString();
                if (name == StringTable.Get(9190))
                {
                    note.OPFNoteCopyCreationDate = child.Value;
                    if (string.IsNullOrEmpty(note.OPFNoteCopyCreationDate))
                    {
                        note.OPFNoteCopyCreationDate = null;
                    }
                }
                else if (name == StringTable.Get(9240))
                {
                    note.OPFNoteCopyModDate = child.Value;
                    if (string.IsNullOrEmpty(note.OPFNoteCopyModDate))
                    {
                        note.OPFNoteCopyModDate = null;
                    }
                }
                else if (name == StringTable.Get(9280))
                {
                    note.OPFNoteCopyText = child.Value;
                    if (string.IsNullOrEmpty(note.OPFNoteCopyText))
                    {
                        note.OPFNoteCopyText = null;
                    }
                }
                else if (name == StringTable.Get(9314))
                {
                    note.OPFNoteCopyTitle = child.Value;
                    if (string.IsNullOrEmpty(note.OPFNoteCopyTitle))
                    {
                        note.OPFNoteCopyTitle = null;
                    }
                }
            }
            return note;
        }

        /// <summary>
        /// Prepares raw file text for XML parsing. It applies four table-driven substitutions, each
        /// reversed later by UnescapeText, then replaces control characters with spaces and removes
        /// one table entry. The input must not be null, because Replace is called on it directly.
        /// </summary>
        public string EscapeText(string text)
        {
            text = text.Replace(StringTable.Get(9350), StringTable.Get(9364));
            text = text.Replace(StringTable.Get(9392), StringTable.Get(9398));
            text = text.Replace(StringTable.Get(9416), StringTable.Get(9430));
            text = text.Replace(StringTable.Get(9456), StringTable.Get(9470));
            // Characters U+0000 to U+0009, including tab, become spaces. In C#, '\x0010' is
            // U+0010, not ten.
            text = text.Replace('\x0000', ' ');
            text = text.Replace('\x0001', ' ');
            text = text.Replace('\x0002', ' ');
            text = text.Replace('\x0003', ' ');
            text = text.Replace('\x0004', ' ');
            text = text.Replace('\x0005', ' ');
            text = text.Replace('\x0006', ' ');
            text = text.Replace('\x0007', ' ');
            text = text.Replace('\x0008', ' ');
            text = text.Replace('\x0009', ' ');
            text = text.Replace('\x0010', ' ');
            text = System.Text.RegularExpressions.Regex.Replace(text, "[\\x0C\\x0E-\\x1F]", " ");
            // Runs after the control-character pass and removes the StringTable.Get(9496) text
            // wherever it remains.
            text = text.Replace(StringTable.Get(9496), System.String.Empty);
            return text;
        }

        /// <summary>
        /// Reverses the substitutions made by EscapeText and then applies five more. Null or empty
        /// input returns an empty string, so callers never receive null. The replacements run in
        /// sequence, so text produced by one step can be matched again by a later one.
        /// </summary>
        public string UnescapeText(string text)
        {
            if ((string.IsNullOrEmpty(text) == false))
            {
                // The first four pairs undo EscapeText's four substitutions, in a different order.
                text = text.Replace(StringTable.Get(9364), StringTable.Get(9350));
                text = text.Replace(StringTable.Get(9430), StringTable.Get(9416));
                text = text.Replace(StringTable.Get(9470), StringTable.Get(9456));
                text = text.Replace(StringTable.Get(9398), StringTable.Get(9392));
                // These extra pairs have no counterpart in EscapeText. The StringTable.Get(9546)
                // step produces the same result as the StringTable.Get(9398) step above.
                text = text.Replace(StringTable.Get(9502), StringTable.Get(9518));
                text = text.Replace(StringTable.Get(9524), StringTable.Get(9540));
                text = text.Replace(StringTable.Get(9546), StringTable.Get(9392));
                text = text.Replace(StringTable.Get(9560), StringTable.Get(9572));
                text = text.Replace(StringTable.Get(9578), StringTable.Get(9590));
            }
            else
            {
                text = "";
            }
            return text;
        }

        /// <summary>
        /// Builds an Aspose address collection from address records. A null list gives an empty
        /// collection. An entry whose MailAddress cannot be constructed, including a null entry, is
        /// skipped.
        /// </summary>
        public Aspose.Email.MailAddressCollection ToMailAddresses(List<OLMEmailAddress> addresses)
        {
            Aspose.Email.MailAddressCollection collection = new Aspose.Email.MailAddressCollection();
            if ((addresses != null))
            {
                foreach(OLMEmailAddress address in addresses)
                {
                    try
                    {
                        string displayName = "";
                        string emailAddress = "";
                        if ((string.IsNullOrEmpty(address.Name) == false))
                        {
                            displayName = address.Name;
                        }
                        if ((string.IsNullOrEmpty(address.Address) == false))
                        {
                            emailAddress = address.Address;
                        }
                        // Missing parts are passed as empty strings, which leaves validity checks
                        // to the MailAddress constructor.
                        Aspose.Email.MailAddress mailAddress = new Aspose.Email.MailAddress(emailAddress, displayName);
                        collection.Add(mailAddress);
                    } catch {}
                }
            }
            return collection;
        }

        /// <summary>
        /// Joins address records into one display string. Each part is the name, or the address
        /// when there is no name, followed by the address wrapped in StringTable.Get(9596) and
        /// StringTable.Get(9604). Parts are joined with StringTable.Get(9610), and a null list
        /// gives an empty string.
        /// </summary>
        public string FormatAddresses(List<OLMEmailAddress> addresses)
        {
            List<string> parts = new List<string>();
            string result = "";
            if ((addresses != null))
            {
                foreach(OLMEmailAddress address in addresses)
                {
                    string part = "";
                    // Without a name the address appears twice. For example, name "Ann" with
                    // address "a@x" gives "Ann" plus the wrapped address, while an empty name
                    // gives "a@x" plus the wrapped address.
                    if ((string.IsNullOrEmpty(address.Name) == false))
                    {
                        part = (part + address.Name);
                    }
                    else if ((string.IsNullOrEmpty(address.Address) == false))
                    {
                        part = (part + address.Address);
                    }
                    if ((string.IsNullOrEmpty(address.Address) == false))
                    {
                        part = (part + (StringTable.Get(9596) + (address.Address + StringTable.Get(9604))));
                    }
                    // A record with neither name nor address still adds an empty part, which
                    // affects the separators in the joined result.
                    parts.Add(part);
                }
                result = string.Join(StringTable.Get(9610), parts.ToArray());
            }
            return result;
        }

        public string RemoveSpecialCharacters(List<OLMEmailAddress> addresses)
        {
            return System.Text.RegularExpressions.Regex.Replace(FormatAddresses(addresses), "[^a-zA-Z0-9_.]+", " ");
        }

        /// <summary>
        /// Unescapes the text first, then hands the result to RightExportItems.ConvertHtmlToText.
        /// </summary>
        public string ConvertHtmlToText(string source)
        {
            return RightExportItems.ConvertHtmlToText(UnescapeText(source));
        }

        /// <summary>
        /// Extracts one archive entry into a cached file, escapes and parses it, then resolves each
        /// attachment's extracted path. A null path returns an empty record. Every failure is
        /// swallowed, so the caller gets whatever was parsed before the error.
        /// </summary>
        public OLMMessageInfo LoadMessage(SevenZip.ArchiveFileInfo entry, string path)
        {
            OLMMessageInfo item = new OLMMessageInfo();
            if (path != null)
            {
                try
                {
                    // Extracted message files live in a fixed subfolder of WorkingFolder named by
                    // StringTable.Get(9616), which is created if missing.
                    string folder = WorkingFolder + StringTable.Get(9616);
                    System.IO.Directory.CreateDirectory(folder);
                    // Both slash kinds in the archive path become '_', so "a/b\c.xml" is cached as
                    // "a_b_c.xml". Distinct paths that flatten to the same name share one cache
                    // file.
                    string fileName = folder + path.Replace('\\', '_').Replace('/', '_');
                    // An existing cache file is reused instead of being extracted again.
                    if ((System.IO.File.Exists(fileName) == false))
                    {
                        try
                        {
                            using (System.IO.FileStream output = new System.IO.FileStream(fileName, System.IO.FileMode.Create))
                            {
                                // The entry is streamed directly into the cache file.
                                Extractor.ExtractFile(entry.FileName, output);
                            }
                        } catch {}
                    }
                    if ((System.IO.File.Exists(fileName) == true))
                    {
                        // The whole file is read into memory before escaping.
                        System.IO.StreamReader reader = new System.IO.StreamReader(fileName);
                        string content = reader.ReadToEnd();
                        // Escaping removes control characters the XML reader would reject, so the
                        // load does not stop on them.
                        content = EscapeText(content);
                        reader.Close();
                        // The escaped text replaces the cached file, so that file no longer holds
                        // the raw extracted content.
                        System.IO.File.WriteAllText(fileName, content);
                        using (System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(fileName))
                        {
                            System.Xml.Linq.XDocument document = System.Xml.Linq.XDocument.Load(xmlReader);
                            // ParseItem builds the whole record from the document root.
                            item = ParseItem(document.Root);
                        }
                    }
                } catch (System.Exception)
                {

                }
            }
            try
            {
                // If MessageInfo or its attachment list is null, the exception is caught by the
                // outer empty catch and the item is returned as parsed.
                foreach(Attachments attachment in item.MessageInfo.EmailAttachments)
                {
                    try
                    {
                        string attachmentName = "";
                        string archivePath = "";
                        string extractedPath = "";
                        foreach(NodeAttibute attribute in attachment.Attachment)
                        {
                            if ((attribute.Name.ToLower() == StringTable.Get(70)))
                            {
                                attachmentName = attribute.Value;
                            }
                            else if ((attribute.Name.ToLower() == StringTable.Get(108)))
                            {
                                archivePath = UnescapeText(attribute.Value);
                            }
                        }
                        // The resolved path and name are stored on the attachment record for later
                        // use. A path equal to the working folder means no entry matched.
                        extractedPath = ExtractAttachment(attachmentName, archivePath, Files);
                        attachment.FullPath = extractedPath;
                        attachment.attachmentName = attachmentName;
                    } catch (System.Exception exception)
                    {
                        System.Windows.Forms.MessageBox.Show(exception.Message);
                    }
                }
            } catch
            {
            }
            return item;
        }

        /// <summary>
        /// Parses an entry that is already extracted under WorkingFolder with its archive path.
        /// Unlike LoadMessage, it neither extracts nor resolves attachments. A name resolving
        /// outside WorkingFolder, or any failure, returns an empty record.
        /// </summary>
        public OLMMessageInfo LoadExtractedMessage(SevenZip.ArchiveFileInfo entry)
        {
            OLMMessageInfo item = new OLMMessageInfo();
            try
            {
                string content = "";
                string fileName = System.IO.Path.GetFullPath(WorkingFolder + StringTable.Get(12) + entry.FileName);
                // GetFullPath resolves ".." in the entry name, so a name that escapes the working
                // folder fails this prefix check.
                if ((fileName.StartsWith(System.IO.Path.GetFullPath(WorkingFolder + StringTable.Get(12))) == false))
                {
                    return item;
                }
                System.IO.StreamReader reader = new System.IO.StreamReader(fileName);
                content = reader.ReadToEnd();
                content = EscapeText(content);
                reader.Close();
                // As in LoadMessage, the escaped text is written back over the extracted file.
                System.IO.File.WriteAllText(fileName, content);
                using (System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(fileName))
                {
                    System.Xml.Linq.XDocument document = System.Xml.Linq.XDocument.Load(xmlReader);
                    item = ParseItem(document.Root);
                }
            } catch (System.Exception)
            {
            }
            return item;
        }

        /// <summary>
        /// Builds one OLMMessageInfo from a document root. An e-mail child fills MessageInfo, and
        /// contact, appointment, task and note children are each appended to their own list. All
        /// four lists are assigned even when empty, and unrecognised children only write
        /// StringTable.Get(9732) to the console.
        /// </summary>
        public OLMMessageInfo ParseItem(System.Xml.Linq.XElement root)
        {
            OLMMessageInfo item = new OLMMessageInfo();
            List<ContactInfoData> contacts = new List<ContactInfoData>();
            List<AppointmentInfoData> appointments = new List<AppointmentInfoData>();
            List<TaskInfoData> tasks = new List<TaskInfoData>();
            List<NoteInfoData> notes = new List<NoteInfoData>();
            foreach(System.Xml.Linq.XElement child in root.Elements())
            {
                string name = child.Name.ToString();
                if (name == StringTable.Get(9650))
                {
                    // messagetype records the last recognised child, so a root holding an e-mail
                    // and then a contact ends with the contact's type.
                    item.messagetype = StringTable.Get(9650);
                    if (child.HasElements)
                    {
                        // A second e-mail child replaces the first. An e-mail child without
                        // elements sets the type but leaves MessageInfo unassigned by this method.
                        item.MessageInfo = ReadEmail(child);
                    }
                }
                else if (name == StringTable.Get(9664))
                {
                    item.messagetype = StringTable.Get(9664);
                    if (child.HasElements)
                    {
                        ContactInfoData contact = ReadContact(child);
                        contacts.Add(contact);
                    }
                }
                else if (name == StringTable.Get(9682))
                {
                    item.messagetype = StringTable.Get(9682);
                    if (child.HasElements)
                    {
                        AppointmentInfoData appointment = ReadAppointment(child);
                        appointments.Add(appointment);
                    }
                }
                else if (name == StringTable.Get(9708))
                {
                    item.messagetype = StringTable.Get(9708);
                    if (child.HasElements)
                    {
                        TaskInfoData task = ReadTask(child);
                        tasks.Add(task);
                    }
                }
                else if (name == StringTable.Get(9720))
                {
                    item.messagetype = StringTable.Get(9720);
                    if (child.HasElements)
                    {
                        NoteInfoData note = ReadNote(child);
                        notes.Add(note);
                    }
                }
                else
                {
                    // The message is written once for each unrecognised child element.
                    System.Console.WriteLine(StringTable.Get(9732));
                }
            }
            // The lists are created fresh on each call and are never null, so callers can
            // enumerate them without checks.
            item.ContactInfo = contacts;
            item.appointmentList = appointments;
            item.taskList = tasks;
            item.noteList = notes;
            return item;
        }

        /// <summary>
        /// Runs once before the class is first used, so ParseDate always finds the shared format
        /// and pattern initialised.
        /// </summary>
        static OLMItemReader()
        {
            timePattern = StringTable.Get(9748);
            // The parameterless DateTimeFormatInfo constructor gives a writable,
            // culture-independent format. Parsing therefore does not depend on the machine's
            // culture, apart from the time pattern set in ParseDate.
            dateTimeFormat = new DateTimeFormatInfo();
        }

    }

}
