// Replacement (stand-in) for Aspose.Email, a commercial library not served here: namespace Aspose.Email.Mapi.
// The contact item and its property sets; saved as a vCard 3.0 (RFC 2426) written by hand, or as MSG with MsgKit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Aspose.Email.Mapi
{
    public enum ContactSaveFormat
    {
        VCard,
        Msg
    }

    public class MapiContactNamePropertySet
    {
        public string DisplayName { get; set; }
        public string GivenName { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public string Initials { get; set; }
        public string Nickname { get; set; }
    }

    public class MapiContactProfessionalPropertySet
    {
        public string CompanyName { get; set; }
        public string DepartmentName { get; set; }
        public string OfficeLocation { get; set; }
        public string Title { get; set; }
        public string Profession { get; set; }
        public string ManagerName { get; set; }
        public string Assistant { get; set; }
    }

    public class MapiContactPersonalInfoPropertySet
    {
        public MapiContactPersonalInfoPropertySet()
        {
            Children = new string[1];
        }

        public string BusinessHomePage { get; set; }
        public string PersonalHomePage { get; set; }
        public string SpouseName { get; set; }
        public string[] Children { get; set; }
    }

    public class MapiContactEventPropertySet
    {
        public DateTime Birthday { get; set; }
        public DateTime WeddingAnniversary { get; set; }
    }

    public class MapiContactTelephonePropertySet
    {
        public string AssistantTelephoneNumber { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string Business2TelephoneNumber { get; set; }
        public string CallbackTelephoneNumber { get; set; }
        public string CarTelephoneNumber { get; set; }
        public string CompanyMainTelephoneNumber { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string Home2TelephoneNumber { get; set; }
        public string IsdnNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string OtherTelephoneNumber { get; set; }
        public string PagerTelephoneNumber { get; set; }
        public string PrimaryTelephoneNumber { get; set; }
        public string RadioTelephoneNumber { get; set; }
        public string TelexNumber { get; set; }
        public string TtyTddPhoneNumber { get; set; }
    }

    public class MapiContactElectronicAddress
    {
        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
        public string FaxNumber { get; set; }
    }

    public class MapiContactElectronicAddressPropertySet
    {
        public MapiContactElectronicAddressPropertySet()
        {
            DefaultEmailAddress = new MapiContactElectronicAddress();
            Email1 = new MapiContactElectronicAddress();
            Email2 = new MapiContactElectronicAddress();
            Email3 = new MapiContactElectronicAddress();
            BusinessFax = new MapiContactElectronicAddress();
            HomeFax = new MapiContactElectronicAddress();
            PrimaryFax = new MapiContactElectronicAddress();
        }

        public MapiContactElectronicAddress DefaultEmailAddress { get; private set; }
        public MapiContactElectronicAddress Email1 { get; private set; }
        public MapiContactElectronicAddress Email2 { get; private set; }
        public MapiContactElectronicAddress Email3 { get; private set; }
        public MapiContactElectronicAddress BusinessFax { get; private set; }
        public MapiContactElectronicAddress HomeFax { get; private set; }
        public MapiContactElectronicAddress PrimaryFax { get; private set; }
    }

    public class MapiContactPhysicalAddress
    {
        string address;

        // The whole postal address; made from its parts unless it was set.
        public string Address
        {
            get
            {
                if (address != null)
                {
                    return address;
                }
                List<string> lines = new List<string>();
                foreach (string part in new[] { Street, ((City + " " + StateOrProvince).Trim() + " " + PostalCode).Trim(), Country })
                {
                    if (!String.IsNullOrEmpty(part))
                    {
                        lines.Add(part);
                    }
                }
                return String.Join("\r\n", lines);
            }
            set { address = value; }
        }

        public string Street { get; set; }
        public string City { get; set; }
        public string StateOrProvince { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
        public string CountryCode { get; set; }
    }

    public class MapiContactPhysicalAddressPropertySet
    {
        public MapiContactPhysicalAddressPropertySet()
        {
            HomeAddress = new MapiContactPhysicalAddress();
            WorkAddress = new MapiContactPhysicalAddress();
            OtherAddress = new MapiContactPhysicalAddress();
        }

        public MapiContactPhysicalAddress HomeAddress { get; private set; }
        public MapiContactPhysicalAddress WorkAddress { get; private set; }
        public MapiContactPhysicalAddress OtherAddress { get; private set; }
    }

    public class MapiContact : MapiMessageItemBase
    {
        public MapiContact()
        {
            MessageClass = "IPM.Contact";
            NameInfo = new MapiContactNamePropertySet();
            ProfessionalInfo = new MapiContactProfessionalPropertySet();
            PersonalInfo = new MapiContactPersonalInfoPropertySet();
            Events = new MapiContactEventPropertySet();
            Telephones = new MapiContactTelephonePropertySet();
            ElectronicAddresses = new MapiContactElectronicAddressPropertySet();
            PhysicalAddresses = new MapiContactPhysicalAddressPropertySet();
        }

        public MapiContactNamePropertySet NameInfo { get; private set; }
        public MapiContactProfessionalPropertySet ProfessionalInfo { get; private set; }
        public MapiContactPersonalInfoPropertySet PersonalInfo { get; private set; }
        public MapiContactEventPropertySet Events { get; private set; }
        public MapiContactTelephonePropertySet Telephones { get; private set; }
        public MapiContactElectronicAddressPropertySet ElectronicAddresses { get; private set; }
        public MapiContactPhysicalAddressPropertySet PhysicalAddresses { get; private set; }

        // The subject of a contact is its display name.
        public override string Subject
        {
            get { return NameInfo.DisplayName ?? FullName(); }
            set { NameInfo.DisplayName = value; }
        }

        string FullName()
        {
            return String.Join(" ", new[] { NameInfo.GivenName, NameInfo.MiddleName, NameInfo.Surname }).Replace("  ", " ").Trim();
        }

        public void Save(string fileName, ContactSaveFormat format)
        {
            if (format == ContactSaveFormat.VCard)
            {
                File.WriteAllText(fileName, ToVCard(), new UTF8Encoding(false));
            }
            else
            {
                SaveMsg(fileName);
            }
        }

        static string Escape(string value)
        {
            return (value ?? "").Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,").Replace("\r\n", "\\n").Replace("\n", "\\n");
        }

        static void Add(StringBuilder card, string name, string value)
        {
            if (!String.IsNullOrEmpty(value))
            {
                card.Append(name).Append(':').Append(Escape(value)).Append("\r\n");
            }
        }

        static void AddAddress(StringBuilder card, string type, MapiContactPhysicalAddress address)
        {
            if (!String.IsNullOrEmpty(address.Street + address.City + address.StateOrProvince + address.PostalCode + address.Country))
            {
                card.Append("ADR;TYPE=").Append(type).Append(":;;").Append(Escape(address.Street)).Append(';').Append(Escape(address.City)).Append(';')
                    .Append(Escape(address.StateOrProvince)).Append(';').Append(Escape(address.PostalCode)).Append(';').Append(Escape(address.Country)).Append("\r\n");
            }
        }

        static void AddDate(StringBuilder card, string name, DateTime date)
        {
            if (date != DateTime.MinValue)
            {
                card.Append(name).Append(':').Append(date.ToString("yyyy-MM-dd")).Append("\r\n");
            }
        }

        internal string ToVCard()
        {
            StringBuilder card = new StringBuilder("BEGIN:VCARD\r\nVERSION:3.0\r\n");
            card.Append("N:").Append(Escape(NameInfo.Surname)).Append(';').Append(Escape(NameInfo.GivenName)).Append(';').Append(Escape(NameInfo.MiddleName)).Append(";;\r\n");
            card.Append("FN:").Append(Escape(Subject)).Append("\r\n");
            Add(card, "NICKNAME", NameInfo.Nickname);
            Add(card, "X-MS-INITIALS", NameInfo.Initials);
            if (!String.IsNullOrEmpty(ProfessionalInfo.CompanyName + ProfessionalInfo.DepartmentName))
            {
                card.Append("ORG:").Append(Escape(ProfessionalInfo.CompanyName)).Append(';').Append(Escape(ProfessionalInfo.DepartmentName)).Append("\r\n");
            }
            Add(card, "TITLE", ProfessionalInfo.Title);
            Add(card, "ROLE", ProfessionalInfo.Profession);
            Add(card, "X-MS-OFFICE", ProfessionalInfo.OfficeLocation);
            Add(card, "X-MS-MANAGER", ProfessionalInfo.ManagerName);
            Add(card, "X-MS-ASSISTANT", ProfessionalInfo.Assistant);
            foreach (MapiContactElectronicAddress email in new[] { ElectronicAddresses.Email1, ElectronicAddresses.Email2, ElectronicAddresses.Email3, ElectronicAddresses.DefaultEmailAddress })
            {
                Add(card, "EMAIL;TYPE=INTERNET", email.EmailAddress);
            }
            Add(card, "TEL;TYPE=WORK,FAX", ElectronicAddresses.BusinessFax.FaxNumber);
            Add(card, "TEL;TYPE=HOME,FAX", ElectronicAddresses.HomeFax.FaxNumber);
            Add(card, "TEL;TYPE=FAX", ElectronicAddresses.PrimaryFax.FaxNumber);
            MapiContactTelephonePropertySet phones = Telephones;
            Add(card, "TEL;TYPE=WORK,VOICE", phones.BusinessTelephoneNumber);
            Add(card, "TEL;TYPE=WORK,VOICE", phones.Business2TelephoneNumber);
            Add(card, "TEL;TYPE=HOME,VOICE", phones.HomeTelephoneNumber);
            Add(card, "TEL;TYPE=HOME,VOICE", phones.Home2TelephoneNumber);
            Add(card, "TEL;TYPE=CELL,VOICE", phones.MobileTelephoneNumber);
            Add(card, "TEL;TYPE=PAGER", phones.PagerTelephoneNumber);
            Add(card, "TEL;TYPE=CAR", phones.CarTelephoneNumber);
            Add(card, "TEL;TYPE=ISDN", phones.IsdnNumber);
            Add(card, "TEL;TYPE=PREF", phones.PrimaryTelephoneNumber);
            Add(card, "TEL;TYPE=VOICE", phones.OtherTelephoneNumber);
            Add(card, "TEL;TYPE=X-COMPANY", phones.CompanyMainTelephoneNumber);
            Add(card, "TEL;TYPE=X-ASSISTANT", phones.AssistantTelephoneNumber);
            Add(card, "TEL;TYPE=X-CALLBACK", phones.CallbackTelephoneNumber);
            Add(card, "TEL;TYPE=X-RADIO", phones.RadioTelephoneNumber);
            Add(card, "TEL;TYPE=X-TELEX", phones.TelexNumber);
            Add(card, "TEL;TYPE=X-TTYTDD", phones.TtyTddPhoneNumber);
            AddAddress(card, "WORK", PhysicalAddresses.WorkAddress);
            AddAddress(card, "HOME", PhysicalAddresses.HomeAddress);
            AddAddress(card, "POSTAL", PhysicalAddresses.OtherAddress);
            Add(card, "URL;TYPE=WORK", PersonalInfo.BusinessHomePage);
            Add(card, "URL;TYPE=HOME", PersonalInfo.PersonalHomePage);
            Add(card, "X-MS-SPOUSE;N", PersonalInfo.SpouseName);
            if (PersonalInfo.Children != null)
            {
                foreach (string child in PersonalInfo.Children)
                {
                    Add(card, "X-MS-CHILD", child);
                }
            }
            AddDate(card, "BDAY", Events.Birthday);
            AddDate(card, "X-MS-ANNIVERSARY", Events.WeddingAnniversary);
            Add(card, "NOTE", Body);
            card.Append("END:VCARD\r\n");
            return card.ToString();
        }

        /// <summary>
        /// This stub does not carry the company name, the assistant's name, the company main and
        /// assistant phones, the default e-mail address or any country code into the MSG, whereas
        /// Aspose.Email stores each of them as a MAPI property of the contact.
        /// </summary>
        internal override void WriteMsg(Stream stream)
        {
            using (MsgKit.Contact contact = new MsgKit.Contact(Sender("", ""), Subject, false, false))
            {
                contact.BodyText = Body;
                contact.GivenName = NameInfo.GivenName;
                contact.MiddleName = NameInfo.MiddleName;
                contact.SurName = NameInfo.Surname;
                contact.Initials = NameInfo.Initials;
                contact.NickName = NameInfo.Nickname;
                contact.DepartmentName = ProfessionalInfo.DepartmentName;
                contact.OfficeLocation = ProfessionalInfo.OfficeLocation;
                contact.Title = ProfessionalInfo.Title;
                contact.Profession = ProfessionalInfo.Profession;
                contact.ManagerName = ProfessionalInfo.ManagerName;
                contact.PersonalHomePage = PersonalInfo.PersonalHomePage;
                contact.SpouseName = PersonalInfo.SpouseName;
                if (PersonalInfo.Children != null)
                {
                    contact.ChildrensNames = new List<string>(Array.FindAll(PersonalInfo.Children, child => !String.IsNullOrEmpty(child)));
                }
                if (Events.Birthday != DateTime.MinValue)
                {
                    contact.BirthDay = Events.Birthday;
                }
                if (Events.WeddingAnniversary != DateTime.MinValue)
                {
                    contact.WeddingAnniversary = Events.WeddingAnniversary;
                }
                contact.MobileTelephoneNumber = Telephones.MobileTelephoneNumber;
                contact.OfficeTelephoneNumber = Telephones.BusinessTelephoneNumber;
                contact.PrimaryTelephoneNumber = Telephones.PrimaryTelephoneNumber;
                contact.PagerTelephoneNumber = Telephones.PagerTelephoneNumber;
                contact.RadioTelephoneNumber = Telephones.RadioTelephoneNumber;
                contact.CarTelePhoneNumber = Telephones.CarTelephoneNumber;
                contact.CallBackTelePhoneNumber = Telephones.CallbackTelephoneNumber;
                contact.ISDNNumber = Telephones.IsdnNumber;
                contact.TelexNumber = Telephones.TelexNumber;
                contact.TTYTDDPhoneNumber = Telephones.TtyTddPhoneNumber;
                contact.PrimaryFaxNumber = ElectronicAddresses.PrimaryFax.FaxNumber;
                contact.Email1 = Address(ElectronicAddresses.Email1);
                contact.Email2 = Address(ElectronicAddresses.Email2);
                contact.Email3 = Address(ElectronicAddresses.Email3);
                contact.Work = new MsgKit.ContactWork { Address = PhysicalAddresses.WorkAddress.Address, Street = PhysicalAddresses.WorkAddress.Street, City = PhysicalAddresses.WorkAddress.City, PostalCode = PhysicalAddresses.WorkAddress.PostalCode, Country = PhysicalAddresses.WorkAddress.Country, TelephoneNumber = Telephones.BusinessTelephoneNumber };
                contact.Home = new MsgKit.ContactHome { Address = PhysicalAddresses.HomeAddress.Address, Street = PhysicalAddresses.HomeAddress.Street, City = PhysicalAddresses.HomeAddress.City, State = PhysicalAddresses.HomeAddress.StateOrProvince, PostalCode = PhysicalAddresses.HomeAddress.PostalCode, Country = PhysicalAddresses.HomeAddress.Country, TelephoneNumber = Telephones.HomeTelephoneNumber, TelephoneNumber2 = Telephones.Home2TelephoneNumber, FaxNumber = ElectronicAddresses.HomeFax.FaxNumber };
                contact.Other = new MsgKit.ContactOther { Address = PhysicalAddresses.OtherAddress.Address, Street = PhysicalAddresses.OtherAddress.Street, City = PhysicalAddresses.OtherAddress.City, State = PhysicalAddresses.OtherAddress.StateOrProvince, PostalCode = PhysicalAddresses.OtherAddress.PostalCode, Country = PhysicalAddresses.OtherAddress.Country, TelephoneNumber = Telephones.OtherTelephoneNumber };
                contact.Business = new MsgKit.ContactBusiness { HomePage = PersonalInfo.BusinessHomePage, FaxNumber = ElectronicAddresses.BusinessFax.FaxNumber, Street = PhysicalAddresses.WorkAddress.Street, City = PhysicalAddresses.WorkAddress.City, State = PhysicalAddresses.WorkAddress.StateOrProvince, PostalCode = PhysicalAddresses.WorkAddress.PostalCode, Country = PhysicalAddresses.WorkAddress.Country, TelephoneNumber = Telephones.Business2TelephoneNumber };
                contact.Save(stream);
            }
        }

        static MsgKit.Address Address(MapiContactElectronicAddress address)
        {
            return String.IsNullOrEmpty(address.EmailAddress) ? null : new MsgKit.Address(address.EmailAddress, address.DisplayName ?? address.EmailAddress);
        }
    }
}
