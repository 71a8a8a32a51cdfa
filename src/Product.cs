/*
 * Declares three data holders with only auto-implemented properties and no logic, so string
 * properties start as null, and numeric and boolean ones start at zero and false, until a caller
 * sets them.
 */
namespace GardaBex
{
    public class Product
    {
        /// <summary>
        /// All ten properties are plain strings, including the version and the URLs, so nothing
        /// checks their format when they are set.
        /// </summary>
        public string pd_title { get; set; }
        public string pd_version { get; set; }
        public string pd_buyurl { get; set; }
        public string pd_sales { get; set; }
        public string pd_support { get; set; }
        public string pd_helpurl { get; set; }
        public string pd_support_url { get; set; }
        public string pd_about_url { get; set; }
        public string pd_contact_url { get; set; }
        public string pd_demo_url { get; set; }
        
    }
    public class savingLogProgress
    {
        public string folder_path { get; set; }
        /// <summary>
        /// Typed as long, so the count can exceed int's 2,147,483,647 limit.
        /// </summary>
        public long saved_message_count { get; set; }
    }

    public class ExportDataOption
    {
         public  string ExportOption { get; set; }
         public  string ExportDesc { get; set; }
         public  bool exportcheck { get; set; }
    }

}
