/*
 * Shows the contact fields attached to a message header as a small XML document in the form's
 * second web browser control. ShowContactInfo walks a fixed list of properties on the header's
 * contact data and builds one tagged line for each property that holds a value. Each line goes
 * through clsUtils.txtTochkiToHTMLUnicode, and the lines are joined under a single contact root
 * element. The result is written to stats.xml under tempPath, replacing any earlier copy, and
 * webBrowser2 is then pointed at that file. When the header carries no contact data, nothing is
 * written and nothing is shown.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.IO.Compression;
using SevenZip;
using Aspose.Email;
using System.Management;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Permissions;
using MRG.Controls.UI;
using System.Drawing.Drawing2D;
using System.Linq;
using Microsoft.Exchange.WebServices.Data;
using MarkupConverter;
using System.Xml.Serialization;

namespace GardaBex
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Builds and shows the contact preview for msgHeader. msgHeader must not be null, because
        /// its contactInfoData member is read before any check. NoInlining stops the JIT from
        /// folding this method into its callers, so it stays a separate frame in stack traces; it
        /// does not change what gets written or shown.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ShowContactInfo(clsMessageHeader msgHeader)
        {
            // All later reads go through this local. If it is null, the method does nothing, and
            // webBrowser2 keeps whatever page it showed before.
            ContactInfoData conInfoData = msgHeader.contactInfoData;
            // Gathers one line per element, in the order the blocks below run. That fixed order,
            // not any sort, is the order of elements inside stats.xml, so moving a block moves its
            // element in the output.
            StringBuilder strBuilder = new StringBuilder();
            // A shared scratch string. Each block assigns it afresh, starting with its opening
            // tag, before adding anything. Text from an earlier block, even one that was skipped,
            // therefore never reaches a later element.
            string textLine = "";
            // When this is false, the file write and the navigation at the end are both skipped,
            // so the preview only changes for headers that carry contact data.
            if (conInfoData != null)
            {

                // The first six fields are the default email, the default IM, the three email
                // lists and the IM list. They pass a stricter test than the rest: besides the null
                // check, each is turned into text with clsUtils.getStringFromObject and skipped
                // when that text is null or empty. None of them is ever written as an empty
                // element.
                if (conInfoData.OPFContactCopyDefaultEmailAddress!=null)
                {
                    // Only the opening tag is stored at this point. If the inner test fails, this
                    // partial string stays in textLine until the next block overwrites it; it is
                    // never appended.
                    textLine = "<OPFContactCopyDefaultEmailAddress>";
                   // getStringFromObject runs once for this test and again on the next line for
                   // the value, so the text written comes from the second call.
                   if (!string.IsNullOrEmpty(clsUtils.getStringFromObject(conInfoData.OPFContactCopyDefaultEmailAddress)))
                    {
                        textLine += clsUtils.getStringFromObject(conInfoData.OPFContactCopyDefaultEmailAddress);
                        // The closing literal has to match the opening literal above character for
                        // character, or the element would not be well-formed once wrapped in the
                        // root.
                        textLine += "</OPFContactCopyDefaultEmailAddress>";
                        // The helper receives the whole line, tags included, not just the value.
                        // Whatever it changes therefore applies to the tag names as well as to the
                        // contact data.
                        textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                        strBuilder.Append(textLine);
                        // AppendLine adds Environment.NewLine after the element, giving one
                        // element per line in the file. The break is only whitespace between
                        // elements.
                        strBuilder.AppendLine();
                    }
                }
                // Same two-stage test as the default email address, under its own tag. An IM
                // address whose text comes back empty leaves nothing in the output.
                if (conInfoData.OPFContactCopyDefaultIMAddress!=null)
                {
                    textLine = "<OPFContactCopyDefaultIMAddress>";
                   if (!string.IsNullOrEmpty(clsUtils.getStringFromObject(conInfoData.OPFContactCopyDefaultIMAddress)))
                    {
                        textLine += clsUtils.getStringFromObject(conInfoData.OPFContactCopyDefaultIMAddress);
                        textLine += "</OPFContactCopyDefaultIMAddress>";
                        textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                        strBuilder.Append(textLine);
                        strBuilder.AppendLine();
                    }
                }
                // Worked case: if the list's text is value, the line appended is the helper's
                // result for
                // <OPFContactCopyEmailAddressList>value</OPFContactCopyEmailAddressList>, followed
                // by a newline.
                if (conInfoData.OPFContactCopyEmailAddressList!=null)
                {
                    textLine = "<OPFContactCopyEmailAddressList>";
                   if (!string.IsNullOrEmpty(clsUtils.getStringFromObject(conInfoData.OPFContactCopyEmailAddressList)))
                    {
                        textLine += clsUtils.getStringFromObject(conInfoData.OPFContactCopyEmailAddressList);
                        textLine += "</OPFContactCopyEmailAddressList>";
                        textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                        strBuilder.Append(textLine);
                        strBuilder.AppendLine();
                    }
                }
                // The numbered lists 1 and 2 are separate properties with separate tags, so all
                // three email lists can appear together, in the order plain, 1, 2.
                if (conInfoData.OPFContactCopyEmailAddressList1!=null)
                {
                    textLine = "<OPFContactCopyEmailAddressList1>";
                   if (!string.IsNullOrEmpty(clsUtils.getStringFromObject(conInfoData.OPFContactCopyEmailAddressList1)))
                    {
                        textLine += clsUtils.getStringFromObject(conInfoData.OPFContactCopyEmailAddressList1);
                        textLine += "</OPFContactCopyEmailAddressList1>";
                        textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                        strBuilder.Append(textLine);
                        strBuilder.AppendLine();
                    }
                }
                // Second numbered list; it is skipped on its own, so a gap in the numbering does
                // not affect the lists around it.
                if (conInfoData.OPFContactCopyEmailAddressList2!=null)
                {
                    textLine = "<OPFContactCopyEmailAddressList2>";
                   if (!string.IsNullOrEmpty(clsUtils.getStringFromObject(conInfoData.OPFContactCopyEmailAddressList2)))
                    {
                        textLine += clsUtils.getStringFromObject(conInfoData.OPFContactCopyEmailAddressList2);
                        textLine += "</OPFContactCopyEmailAddressList2>";
                        textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                        strBuilder.Append(textLine);
                        strBuilder.AppendLine();
                    }
                }
                // Last of the six fields with the emptiness test. From the next block on, a field
                // is written whenever it is non-null, even when its text is empty.
                if (conInfoData.OPFContactCopyIMAddressList!=null)
                {
                    textLine = "<OPFContactCopyIMAddressList>";
                   if (!string.IsNullOrEmpty(clsUtils.getStringFromObject(conInfoData.OPFContactCopyIMAddressList)))
                    {
                        textLine += clsUtils.getStringFromObject(conInfoData.OPFContactCopyIMAddressList);
                        textLine += "</OPFContactCopyIMAddressList>";
                        textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                        strBuilder.Append(textLine);
                        strBuilder.AppendLine();
                    }
                }
                // From here on, each value is added by string concatenation, which calls its
                // ToString. A non-null field whose text is empty therefore still yields an empty
                // element such as <OPFContactCopyDueDateTime></OPFContactCopyDueDateTime>.
                if (conInfoData.OPFContactCopyDueDateTime!=null)
                {
                    textLine = "<OPFContactCopyDueDateTime>";
                    // A date or number appears as its type's default ToString text. For
                    // culture-aware types such as DateTime, that text follows the current thread's
                    // culture, so the same contact can produce different strings on different
                    // machines.
                    textLine += conInfoData.OPFContactCopyDueDateTime;
                    textLine += "</OPFContactCopyDueDateTime>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                // The start date is written after the due date. Anything reading stats.xml should
                // find elements by tag name rather than by position.
                if (conInfoData.OPFContactCopyStartDateTime!=null)
                {
                    textLine = "<OPFContactCopyStartDateTime>";
                    textLine += conInfoData.OPFContactCopyStartDateTime;
                    textLine += "</OPFContactCopyStartDateTime>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                // The anniversary goes through the same ToString path as the two dates above, and
                // the helper then runs over that formatted text.
                if (conInfoData.OPFContactCopyAnniversary!=null)
                {
                    textLine = "<OPFContactCopyAnniversary>";
                    textLine += conInfoData.OPFContactCopyAnniversary;
                    textLine += "</OPFContactCopyAnniversary>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                // The assistant's phone is written here, well apart from the other phone numbers,
                // which appear later in business, home, custom and other groups.
                if (conInfoData.OPFContactCopyAssistantPhone!=null)
                {
                    textLine = "<OPFContactCopyAssistantPhone>";
                    textLine += conInfoData.OPFContactCopyAssistantPhone;
                    textLine += "</OPFContactCopyAssistantPhone>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                // Written exactly as its text comes, with no check for emptiness or format.
                if (conInfoData.OPFContactCopyAstrologySign!=null)
                {
                    textLine = "<OPFContactCopyAstrologySign>";
                    textLine += conInfoData.OPFContactCopyAstrologySign;
                    textLine += "</OPFContactCopyAstrologySign>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                // Like every block from the due date onward, this one depends only on the property
                // not being null.
                if (conInfoData.OPFContactCopyBloodType!=null)
                {
                    textLine = "<OPFContactCopyBloodType>";
                    textLine += conInfoData.OPFContactCopyBloodType;
                    textLine += "</OPFContactCopyBloodType>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                // The business fields are not contiguous. Fax, home page and second phone come
                // here; city, company, main phone, country, department, office, state, street,
                // title and zip follow after the age and birthday elements.
                if (conInfoData.OPFContactCopyBusinessFax!=null)
                {
                    textLine = "<OPFContactCopyBusinessFax>";
                    textLine += conInfoData.OPFContactCopyBusinessFax;
                    textLine += "</OPFContactCopyBusinessFax>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                if (conInfoData.OPFContactCopyBusinessHomePage!=null)
                {
                    textLine = "<OPFContactCopyBusinessHomePage>";
                    textLine += conInfoData.OPFContactCopyBusinessHomePage;
                    textLine += "</OPFContactCopyBusinessHomePage>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                // The second business phone appears before the main business phone further down,
                // because of block order.
                if (conInfoData.OPFContactCopyBusinessPhone2!=null)
                {
                    textLine = "<OPFContactCopyBusinessPhone2>";
                    textLine += conInfoData.OPFContactCopyBusinessPhone2;
                    textLine += "</OPFContactCopyBusinessPhone2>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                // Age and birthday sit between the two runs of business fields. If a value type
                // arrives here boxed as an object, it is still non-null and is always written.
                if (conInfoData.OPFContactCopyAge!=null)
                {
                    textLine = "<OPFContactCopyAge>";
                    textLine += conInfoData.OPFContactCopyAge;
                    textLine += "</OPFContactCopyAge>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                // The birthday is formatted by ToString like the other date-like fields, so its
                // text carries whatever time part that type prints.
                if (conInfoData.OPFContactCopyBirthday!=null)
                {
                    textLine = "<OPFContactCopyBirthday>";
                    textLine += conInfoData.OPFContactCopyBirthday;
                    textLine += "</OPFContactCopyBirthday>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                // Worked case: with only BusinessCity set, to Paris, the builder holds the
                // helper's result for
                // <OPFContactCopyBusinessCity>Paris</OPFContactCopyBusinessCity> plus a newline.
                // The file then becomes <contact>, that line, and </contact>.
                if (conInfoData.OPFContactCopyBusinessCity!=null)
                {
                    textLine = "<OPFContactCopyBusinessCity>";
                    textLine += conInfoData.OPFContactCopyBusinessCity;
                    textLine += "</OPFContactCopyBusinessCity>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                // The second run of business fields continues from here through the business zip,
                // with the cell phone placed between the business phone and the business country.
                if (conInfoData.OPFContactCopyBusinessCompany!=null)
                {
                    textLine = "<OPFContactCopyBusinessCompany>";
                    textLine += conInfoData.OPFContactCopyBusinessCompany;
                    textLine += "</OPFContactCopyBusinessCompany>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                if (conInfoData.OPFContactCopyBusinessPhone!=null)
                {
                    textLine = "<OPFContactCopyBusinessPhone>";
                    textLine += conInfoData.OPFContactCopyBusinessPhone;
                    textLine += "</OPFContactCopyBusinessPhone>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                // The cell phone element appears in the middle of the business group in the
                // output.
                if (conInfoData.OPFContactCopyCellPhone!=null)
                {
                    textLine = "<OPFContactCopyCellPhone>";
                    textLine += conInfoData.OPFContactCopyCellPhone;
                    textLine += "</OPFContactCopyCellPhone>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                if (conInfoData.OPFContactCopyBusinessCountry!=null)
                {
                    textLine = "<OPFContactCopyBusinessCountry>";
                    textLine += conInfoData.OPFContactCopyBusinessCountry;
                    textLine += "</OPFContactCopyBusinessCountry>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                // Department and office come next, each as its own element.
                if (conInfoData.OPFContactCopyBusinessDepartment!=null)
                {
                    textLine = "<OPFContactCopyBusinessDepartment>";
                    textLine += conInfoData.OPFContactCopyBusinessDepartment;
                    textLine += "</OPFContactCopyBusinessDepartment>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                if (conInfoData.OPFContactCopyBusinessOffice!=null)
                {
                    textLine = "<OPFContactCopyBusinessOffice>";
                    textLine += conInfoData.OPFContactCopyBusinessOffice;
                    textLine += "</OPFContactCopyBusinessOffice>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                // The business state precedes the street address, which precedes the title and
                // zip, so the address parts are not in postal order.
                if (conInfoData.OPFContactCopyBusinessState!=null)
                {
                    textLine = "<OPFContactCopyBusinessState>";
                    textLine += conInfoData.OPFContactCopyBusinessState;
                    textLine += "</OPFContactCopyBusinessState>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                if (conInfoData.OPFContactCopyBusinessStreetAddress!=null)
                {
                    textLine = "<OPFContactCopyBusinessStreetAddress>";
                    textLine += conInfoData.OPFContactCopyBusinessStreetAddress;
                    textLine += "</OPFContactCopyBusinessStreetAddress>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                // The business title is a separate property from OPFContactCopyTitle further down,
                // and each has its own tag.
                if (conInfoData.OPFContactCopyBusinessTitle!=null)
                {
                    textLine = "<OPFContactCopyBusinessTitle>";
                    textLine += conInfoData.OPFContactCopyBusinessTitle;
                    textLine += "</OPFContactCopyBusinessTitle>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                // The business zip ends the business group.
                if (conInfoData.OPFContactCopyBusinessZip!=null)
                {
                    textLine = "<OPFContactCopyBusinessZip>";
                    textLine += conInfoData.OPFContactCopyBusinessZip;
                    textLine += "</OPFContactCopyBusinessZip>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                // Display, first and last name are written here. Middle name, nickname, suffix and
                // title appear much further down, so the name parts are spread across the file.
                if (conInfoData.OPFContactCopyDisplayName!=null)
                {
                    textLine = "<OPFContactCopyDisplayName>";
                    textLine += conInfoData.OPFContactCopyDisplayName;
                    textLine += "</OPFContactCopyDisplayName>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                if (conInfoData.OPFContactCopyFirstName!=null)
                {
                    textLine = "<OPFContactCopyFirstName>";
                    textLine += conInfoData.OPFContactCopyFirstName;
                    textLine += "</OPFContactCopyFirstName>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                if (conInfoData.OPFContactCopyLastName!=null)
                {
                    textLine = "<OPFContactCopyLastName>";
                    textLine += conInfoData.OPFContactCopyLastName;
                    textLine += "</OPFContactCopyLastName>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                // The modification date uses the same plain ToString path as the other dates, with
                // no check for emptiness.
                if (conInfoData.OPFContactCopyModDate!=null)
                {
                    textLine = "<OPFContactCopyModDate>";
                    textLine += conInfoData.OPFContactCopyModDate;
                    textLine += "</OPFContactCopyModDate>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                // Notes and NotesPlain are independent properties. When both are set, both
                // elements are written, one right after the other.
                if (conInfoData.OPFContactCopyNotes!=null)
                {
                    textLine = "<OPFContactCopyNotes>";
                    textLine += conInfoData.OPFContactCopyNotes;
                    textLine += "</OPFContactCopyNotes>";
                    // Long or multi-line notes stay inside one element. The only line break this
                    // block adds is the one AppendLine places after the closing tag.
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                if (conInfoData.OPFContactCopyNotesPlain!=null)
                {
                    textLine = "<OPFContactCopyNotesPlain>";
                    textLine += conInfoData.OPFContactCopyNotesPlain;
                    textLine += "</OPFContactCopyNotesPlain>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                // GetFlagStatus and ContactType drop the Copy part of the prefix. Each tag literal
                // repeats its property name by hand, so renaming a property does not rename its
                // tag.
                if (conInfoData.OPFContactGetFlagStatus!=null)
                {
                    textLine = "<OPFContactGetFlagStatus>";
                    textLine += conInfoData.OPFContactGetFlagStatus;
                    textLine += "</OPFContactGetFlagStatus>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                // The contact type is written as its ToString text, for example an enum member's
                // name if the property holds an enum.
                if (conInfoData.OPFContactType!=null)
                {
                    textLine = "<OPFContactType>";
                    textLine += conInfoData.OPFContactType;
                    textLine += "</OPFContactType>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                // The home address group runs city, country, state, street, zip. The other-address
                // group further down keeps the same order, with fax and phone inserted after the
                // country.
                if (conInfoData.OPFContactCopyHomeCity!=null)
                {
                    textLine = "<OPFContactCopyHomeCity>";
                    textLine += conInfoData.OPFContactCopyHomeCity;
                    textLine += "</OPFContactCopyHomeCity>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                if (conInfoData.OPFContactCopyHomeCountry!=null)
                {
                    textLine = "<OPFContactCopyHomeCountry>";
                    textLine += conInfoData.OPFContactCopyHomeCountry;
                    textLine += "</OPFContactCopyHomeCountry>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                if (conInfoData.OPFContactCopyHomeState!=null)
                {
                    textLine = "<OPFContactCopyHomeState>";
                    textLine += conInfoData.OPFContactCopyHomeState;
                    textLine += "</OPFContactCopyHomeState>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                // The home street address, like the other free-text fields, is placed between its
                // tags with no change apart from whatever the helper does to the whole line.
                if (conInfoData.OPFContactCopyHomeStreetAddress!=null)
                {
                    textLine = "<OPFContactCopyHomeStreetAddress>";
                    textLine += conInfoData.OPFContactCopyHomeStreetAddress;
                    textLine += "</OPFContactCopyHomeStreetAddress>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                if (conInfoData.OPFContactCopyHomeZip!=null)
                {
                    textLine = "<OPFContactCopyHomeZip>";
                    textLine += conInfoData.OPFContactCopyHomeZip;
                    textLine += "</OPFContactCopyHomeZip>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                // The children field comes between the home zip and the custom data fields.
                if (conInfoData.OPFContactCopyChildren!=null)
                {
                    textLine = "<OPFContactCopyChildren>";
                    textLine += conInfoData.OPFContactCopyChildren;
                    textLine += "</OPFContactCopyChildren>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                // Custom data 1 to 5 are written here under tags of the form
                // OPFContactCopyCustomNData. They are distinct from OPFContactCustomData5 to 8
                // near the end, so a Copy custom 5 and a plain custom data 5 can both appear.
                if (conInfoData.OPFContactCopyCustom1Data!=null)
                {
                    textLine = "<OPFContactCopyCustom1Data>";
                    textLine += conInfoData.OPFContactCopyCustom1Data;
                    textLine += "</OPFContactCopyCustom1Data>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                if (conInfoData.OPFContactCopyCustom2Data!=null)
                {
                    textLine = "<OPFContactCopyCustom2Data>";
                    textLine += conInfoData.OPFContactCopyCustom2Data;
                    textLine += "</OPFContactCopyCustom2Data>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                if (conInfoData.OPFContactCopyCustom3Data!=null)
                {
                    textLine = "<OPFContactCopyCustom3Data>";
                    textLine += conInfoData.OPFContactCopyCustom3Data;
                    textLine += "</OPFContactCopyCustom3Data>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                if (conInfoData.OPFContactCopyCustom4Data!=null)
                {
                    textLine = "<OPFContactCopyCustom4Data>";
                    textLine += conInfoData.OPFContactCopyCustom4Data;
                    textLine += "</OPFContactCopyCustom4Data>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                if (conInfoData.OPFContactCopyCustom5Data!=null)
                {
                    textLine = "<OPFContactCopyCustom5Data>";
                    textLine += conInfoData.OPFContactCopyCustom5Data;
                    textLine += "</OPFContactCopyCustom5Data>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                // Custom dates 1 to 3 follow the custom data, each formatted by its own ToString.
                if (conInfoData.OPFContactCopyCustomDate1!=null)
                {
                    textLine = "<OPFContactCopyCustomDate1>";
                    textLine += conInfoData.OPFContactCopyCustomDate1;
                    textLine += "</OPFContactCopyCustomDate1>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                if (conInfoData.OPFContactCopyCustomDate2!=null)
                {
                    textLine = "<OPFContactCopyCustomDate2>";
                    textLine += conInfoData.OPFContactCopyCustomDate2;
                    textLine += "</OPFContactCopyCustomDate2>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                if (conInfoData.OPFContactCopyCustomDate3!=null)
                {
                    textLine = "<OPFContactCopyCustomDate3>";
                    textLine += conInfoData.OPFContactCopyCustomDate3;
                    textLine += "</OPFContactCopyCustomDate3>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                // Custom phones 1 to 4 come next, in numeric order, each skipped on its own when
                // null.
                if (conInfoData.OPFContactCopyCustomPhone1!=null)
                {
                    textLine = "<OPFContactCopyCustomPhone1>";
                    textLine += conInfoData.OPFContactCopyCustomPhone1;
                    textLine += "</OPFContactCopyCustomPhone1>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                if (conInfoData.OPFContactCopyCustomPhone2!=null)
                {
                    textLine = "<OPFContactCopyCustomPhone2>";
                    textLine += conInfoData.OPFContactCopyCustomPhone2;
                    textLine += "</OPFContactCopyCustomPhone2>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                if (conInfoData.OPFContactCopyCustomPhone3!=null)
                {
                    textLine = "<OPFContactCopyCustomPhone3>";
                    textLine += conInfoData.OPFContactCopyCustomPhone3;
                    textLine += "</OPFContactCopyCustomPhone3>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                if (conInfoData.OPFContactCopyCustomPhone4!=null)
                {
                    textLine = "<OPFContactCopyCustomPhone4>";
                    textLine += conInfoData.OPFContactCopyCustomPhone4;
                    textLine += "</OPFContactCopyCustomPhone4>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                // The furigana children's names field is written between the custom phones and the
                // home phones.
                if (conInfoData.OPFContactCopyFuriganaChildrensNames!=null)
                {
                    textLine = "<OPFContactCopyFuriganaChildrensNames>";
                    textLine += conInfoData.OPFContactCopyFuriganaChildrensNames;
                    textLine += "</OPFContactCopyFuriganaChildrensNames>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                // Home fax and the two home phones come here, separate from the home address group
                // above.
                if (conInfoData.OPFContactCopyHomeFax!=null)
                {
                    textLine = "<OPFContactCopyHomeFax>";
                    textLine += conInfoData.OPFContactCopyHomeFax;
                    textLine += "</OPFContactCopyHomeFax>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                if (conInfoData.OPFContactCopyHomePhone!=null)
                {
                    textLine = "<OPFContactCopyHomePhone>";
                    textLine += conInfoData.OPFContactCopyHomePhone;
                    textLine += "</OPFContactCopyHomePhone>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                if (conInfoData.OPFContactCopyHomePhone2!=null)
                {
                    textLine = "<OPFContactCopyHomePhone2>";
                    textLine += conInfoData.OPFContactCopyHomePhone2;
                    textLine += "</OPFContactCopyHomePhone2>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                // The home web page is written as its text, with no URI handling.
                if (conInfoData.OPFContactCopyHomeWebPage!=null)
                {
                    textLine = "<OPFContactCopyHomeWebPage>";
                    textLine += conInfoData.OPFContactCopyHomeWebPage;
                    textLine += "</OPFContactCopyHomeWebPage>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                // Interests, middle name and nickname follow one after another.
                if (conInfoData.OPFContactCopyInterests!=null)
                {
                    textLine = "<OPFContactCopyInterests>";
                    textLine += conInfoData.OPFContactCopyInterests;
                    textLine += "</OPFContactCopyInterests>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                if (conInfoData.OPFContactCopyMiddleName!=null)
                {
                    textLine = "<OPFContactCopyMiddleName>";
                    textLine += conInfoData.OPFContactCopyMiddleName;
                    textLine += "</OPFContactCopyMiddleName>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                if (conInfoData.OPFContactCopyNickName!=null)
                {
                    textLine = "<OPFContactCopyNickName>";
                    textLine += conInfoData.OPFContactCopyNickName;
                    textLine += "</OPFContactCopyNickName>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                // The other-address group starts here: city, country, fax, phone, state, street,
                // zip.
                if (conInfoData.OPFContactCopyOtherCity!=null)
                {
                    textLine = "<OPFContactCopyOtherCity>";
                    textLine += conInfoData.OPFContactCopyOtherCity;
                    textLine += "</OPFContactCopyOtherCity>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                if (conInfoData.OPFContactCopyOtherCountry!=null)
                {
                    textLine = "<OPFContactCopyOtherCountry>";
                    textLine += conInfoData.OPFContactCopyOtherCountry;
                    textLine += "</OPFContactCopyOtherCountry>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                if (conInfoData.OPFContactCopyOtherFax!=null)
                {
                    textLine = "<OPFContactCopyOtherFax>";
                    textLine += conInfoData.OPFContactCopyOtherFax;
                    textLine += "</OPFContactCopyOtherFax>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                if (conInfoData.OPFContactCopyOtherPhone!=null)
                {
                    textLine = "<OPFContactCopyOtherPhone>";
                    textLine += conInfoData.OPFContactCopyOtherPhone;
                    textLine += "</OPFContactCopyOtherPhone>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                if (conInfoData.OPFContactCopyOtherState!=null)
                {
                    textLine = "<OPFContactCopyOtherState>";
                    textLine += conInfoData.OPFContactCopyOtherState;
                    textLine += "</OPFContactCopyOtherState>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                if (conInfoData.OPFContactCopyOtherStreetAddress!=null)
                {
                    textLine = "<OPFContactCopyOtherStreetAddress>";
                    textLine += conInfoData.OPFContactCopyOtherStreetAddress;
                    textLine += "</OPFContactCopyOtherStreetAddress>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                if (conInfoData.OPFContactCopyOtherZip!=null)
                {
                    textLine = "<OPFContactCopyOtherZip>";
                    textLine += conInfoData.OPFContactCopyOtherZip;
                    textLine += "</OPFContactCopyOtherZip>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                // Pager and radio phone come after the other-address group.
                if (conInfoData.OPFContactCopyPager!=null)
                {
                    textLine = "<OPFContactCopyPager>";
                    textLine += conInfoData.OPFContactCopyPager;
                    textLine += "</OPFContactCopyPager>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                if (conInfoData.OPFContactCopyRadioPhone!=null)
                {
                    textLine = "<OPFContactCopyRadioPhone>";
                    textLine += conInfoData.OPFContactCopyRadioPhone;
                    textLine += "</OPFContactCopyRadioPhone>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                // The name suffix and the spouse's name sit near the end, apart from the other
                // name fields.
                if (conInfoData.OPFContactCopySetNameSuffix!=null)
                {
                    textLine = "<OPFContactCopySetNameSuffix>";
                    textLine += conInfoData.OPFContactCopySetNameSuffix;
                    textLine += "</OPFContactCopySetNameSuffix>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                if (conInfoData.OPFContactCopySpousesName!=null)
                {
                    textLine = "<OPFContactCopySpousesName>";
                    textLine += conInfoData.OPFContactCopySpousesName;
                    textLine += "</OPFContactCopySpousesName>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                // OPFContactCopyTitle is written separately from the business title above, under
                // its own tag.
                if (conInfoData.OPFContactCopyTitle!=null)
                {
                    textLine = "<OPFContactCopyTitle>";
                    textLine += conInfoData.OPFContactCopyTitle;
                    textLine += "</OPFContactCopyTitle>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                // OPFContactCustomData5 to 8 are four more properties, each written under a
                // literal tag that matches its name.
                if (conInfoData.OPFContactCustomData5!=null)
                {
                    textLine = "<OPFContactCustomData5>";
                    textLine += conInfoData.OPFContactCustomData5;
                    textLine += "</OPFContactCustomData5>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                if (conInfoData.OPFContactCustomData6 != null)
                {
                    textLine = "<OPFContactCustomData6>";
                    textLine += conInfoData.OPFContactCustomData6;
                    textLine += "</OPFContactCustomData6>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                if (conInfoData.OPFContactCustomData7!=null)
                {
                    textLine = "<OPFContactCustomData7>";
                    textLine += conInfoData.OPFContactCustomData7;
                    textLine += "</OPFContactCustomData7>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                if (conInfoData.OPFContactCustomData8!=null)
                {
                    textLine = "<OPFContactCustomData8>";
                    textLine += conInfoData.OPFContactCustomData8;
                    textLine += "</OPFContactCustomData8>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }
                // The main phone is the last element, so it is the final line before the closing
                // root tag.
                if (conInfoData.OPFContactMainPhone!=null)
                {
                    textLine = "<OPFContactMainPhone>";
                    textLine += conInfoData.OPFContactMainPhone;
                    textLine += "</OPFContactMainPhone>";
                    textLine = clsUtils.txtTochkiToHTMLUnicode(textLine);
                    strBuilder.Append(textLine);
                    strBuilder.AppendLine();
                }

                // stats.xml has a fixed name under tempPath, so each call replaces the previous
                // contact's file instead of adding a new one.
                string fileNamePat = Path.Combine(tempPath, "stats.xml");
                // The one-argument StreamWriter constructor creates the file or truncates an
                // existing one, and writes UTF-8 without a byte order mark.
                StreamWriter streamWriter = new StreamWriter(fileNamePat);
                // Wrapping the lines in one contact element gives the fragments a single root.
                // With no non-null field this is just <contact></contact>, which is still written
                // and shown.
                string xmlStr = "<contact>" + strBuilder.ToString() + "</contact>";
                streamWriter.Write(xmlStr);
                // Close flushes buffered text to disk and releases the file handle. It has to run
                // before navigation, so the browser reads the full content and can open the file.
                streamWriter.Close();
                // Navigation happens only once the file is found on disk.
                if (File.Exists(fileNamePat))
                {

                    // The Uri constructor turns the absolute path into a file URI. tempPath must
                    // be absolute, because Uri rejects a bare relative path with a
                    // UriFormatException. Setting Url starts navigation to the freshly written
                    // file.
                    webBrowser2.Url = new System.Uri(fileNamePat);

                }
            }
        }
    }
}
