/*
 * Holds one row of item data: a number, a type string, a path, flags, sender, recipients, subject,
 * date and read state. It also holds an archive entry and four optional type-specific data
 * objects, for contacts, appointments, tasks and notes. Each property is a plain get/set over its
 * backing field. Nothing here checks that the fields agree, such as szTYPE matching the data
 * object that was filled or Att matching the entry. That leaves each caller to keep the
 * combination consistent.
 */
using SevenZip;
using System.Runtime.CompilerServices;

namespace GardaBex
{
    public class clsMessageHeader
    {
        /// <summary>
        /// An int that starts at 0; the class does not assign or check it, so duplicate or gapped
        /// numbers are possible unless callers prevent them.
        /// </summary>
        private int _no;

        private string _szTYPE;

        private string _cPath;

        /// <summary>
        /// Defaults to false; it changes only when a caller sets it, since this class never reads
        /// the entry or its contents.
        /// </summary>
        private bool _att;

        /// <summary>
        /// Independent of szTYPE and the four data fields, so setting one does not update the
        /// others.
        /// </summary>
        private bool _mail;

        private string _szFrom;

        private string _szTo;

        /// <summary>
        /// Like szFrom and szTo, this is one string, not a list, so several recipients must already
        /// be joined into a single string by whoever fills it.
        /// </summary>
        private string _szCc;

        private string _szSubject;

        /// <summary>
        /// Kept as text rather than a DateTime, so sorting or comparing on this property compares
        /// strings unless a caller parses them first.
        /// </summary>
        private string _szDate;

        /// <summary>
        /// Starts as false, so an item counts as unread until a caller marks it.
        /// </summary>
        private bool _isRead;

        /// <summary>
        /// Holds the archive entry as assigned; the class never extracts or checks it.
        /// </summary>
        private ArchiveFileInfo _entry;

        /// <summary>
        /// This and the next three data fields are independent references, all null by default;
        /// nothing here limits how many are set at once.
        /// </summary>
        private ContactInfoData _contactInfoData;

        private AppointmentInfoData _appointmentInfoData;

        private TaskInfoData _taskInfoData;

        private NoteInfoData _noteInfoData;

        public int no
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._no;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._no = value;
            }
        }

        public string szTYPE
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._szTYPE;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._szTYPE = value;
            }
        }

        public string cPath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._cPath;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._cPath = value;
            }
        }

        public bool Att
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._att;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._att = value;
            }
        }

        public bool Mail
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._mail;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._mail = value;
            }
        }

        public string szFrom
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._szFrom;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._szFrom = value;
            }
        }

        public string szTo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._szTo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._szTo = value;
            }
        }

        public string szCc
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._szCc;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._szCc = value;
            }
        }

        public string szSubject
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._szSubject;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._szSubject = value;
            }
        }

        public string szDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._szDate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._szDate = value;
            }
        }

        public bool isRead
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._isRead;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._isRead = value;
            }
        }

        public ArchiveFileInfo entry
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._entry;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._entry = value;
            }
        }

        public ContactInfoData contactInfoData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._contactInfoData;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._contactInfoData = value;
            }
        }

        public AppointmentInfoData appointmentInfoData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._appointmentInfoData;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._appointmentInfoData = value;
            }
        }

        public TaskInfoData taskInfoData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._taskInfoData;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._taskInfoData = value;
            }
        }

        public NoteInfoData noteInfoData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._noteInfoData;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._noteInfoData = value;
            }
        }

        /// <summary>
        /// Leaves every field at its default: strings and data objects null, bools false, no at 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public clsMessageHeader()
        {
        }
    }
}
