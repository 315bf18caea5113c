/*
 * Keeps application-wide settings in static fields and stores the per-user subset as an XML file
 * beside the executable. DetermineFilenames works out both file paths. CacheUserConfig and
 * WriteUserConfigToFile call it first while the global name is still unset. CacheUserConfig loads
 * the private file, rebuilding it from the current field values when it is missing or unreadable,
 * then copies each known element into fields here and into static settings of other classes.
 * WriteUserConfigToFile goes the other way, so every element name it writes must match the name
 * CacheUserConfig reads.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Reflection;
using Peldalio.Modules.Help;
using Peldalio.Modules.Version;
using Peldalio.TF.Settings;

namespace Peldalio.TF
{
    /// <summary>
    /// class to handle generic caching of settings
    /// </summary>
    public static class Cache
    {
        #region variables
        public static string VersionNo = "2.1.8";
        public static string VersionNo_newer = "";
        public static string VersionDate = "29.09.2009";
        public static string ApplicationID = "TF";
        /// <summary>
        /// do you want these duplicates to be deleted or not? As a default the program 
        /// deletes them.
        /// </summary>
        public static bool AutoDeleteExactDuplicates = true;
        public static bool ShowScrollbars = false;

        public static bool AutoHandleSIP = true;
        /// <summary>
        /// Null until CacheUserConfig runs. That method falls back to the country looked up as
        /// "Norway" when no stored name gives a country.
        /// </summary>
        public static Country DefaultCountry;

        public static Country.CountrycodefixType Countrycodefixtype = Country.CountrycodefixType.plus;

        /// <summary>
        /// variable that holds the default configfilename or the current one which is opened
        /// </summary>
        public static string Filename_global = "";

        /// <summary>
        /// Full path of the per-user file, set by DetermineFilenames to ConfigurationPrivate.xml in
        /// the executable's folder.
        /// </summary>
        public static string UserConfigFileName = "";


        #endregion variables

        /// <summary>
        /// Compares by name only, so DefaultCountry must already be set; otherwise reading its Name
        /// throws.
        /// </summary>
        public static bool isCurrentDefaultcountry(string Name)
        {
            if (DefaultCountry.Name == Name)
                return true;
            else
                return false;
        }

        /// <summary>
        /// The private file sits beside the executable, in the folder taken from the assembly
        /// CodeBase, a file:// address.
        /// </summary>
        public static void DetermineFilenames()
        {
            string directoryname = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
            Filename_global = directoryname + "\\Configuration.xml";
            UserConfigFileName = directoryname + "\\ConfigurationPrivate.xml";
        }
        #region Methods




        /// <summary>
        /// method to cache usage-specific entries
        /// </summary>
        public static void CacheUserConfig()
        {
            if (Filename_global == "") DetermineFilenames();
            XDocument confdoc = new XDocument();
            // With no private file yet, one is written from the current values so the Load below
            // has something to read.
            if (!File.Exists(UserConfigFileName))
            {
                confdoc = WriteUserConfigToFile();
            }
            try
            {
                confdoc = XDocument.Load(UserConfigFileName);
            }
            catch
            {
                // A file that fails to parse is overwritten with the current field values, and
                // that document is used instead.
                confdoc = WriteUserConfigToFile();
            }
            // Each loop below leaves its setting unchanged when the element is absent, and when an
            // element repeats, the last one wins. Convert.ToBoolean accepts only True or False,
            // ignoring case, and throws on anything else, which ends this method wherever no try
            // block surrounds the read.
            foreach (XElement strResults in from strResults in confdoc.Element("config").Elements("AutoDelExctDpl")
                                            select strResults)
            {
                AutoDeleteExactDuplicates = Convert.ToBoolean(strResults.Value);
            }
            foreach (XElement strResults in from strResults in confdoc.Element("config").Elements("AutoSip")
                                            select strResults)
            {
                AutoHandleSIP = Convert.ToBoolean(strResults.Value);
            }
            // A bad CcSpr value is swallowed here and leaves the separator setting as it was.
            try
            {
                foreach (XElement strResults in from strResults in confdoc.Element("config").Elements("CcSpr")
                                                select strResults)
                {
                    Contact.SeperatorBetweenCountrycodeAndNumber = Convert.ToBoolean(strResults.Value);
                }
            }
            catch { }
            
            foreach (XElement strResults in from strResults in confdoc.Element("config").Elements("ConDupType")
                                            select strResults)
            {
                if (strResults.Value != null)
                {
                    // Parsing ignores case, so a stored name matches whatever its capitalisation.
                    // An unknown name throws ArgumentException.
                    Settings.Duplicate.TypeOfCheck = (Settings.Duplicate.checkType)Enum.Parse(typeof(Settings.Duplicate.checkType), strResults.Value, true);
                    
                }
            }
            foreach (XElement strResults in from strResults in confdoc.Element("config").Elements("DefCntry")
                                            select strResults)
            {

                DefaultCountry = Countries.GetCountry(strResults.Value);
            }
            // Covers both a missing DefCntry element and a stored name for which GetCountry
            // returns null.
            if (DefaultCountry == null) DefaultCountry = Countries.GetCountry("Norway");

            foreach (XElement strResults in from strResults in confdoc.Element("config").Elements("DefCcType")
                                            select strResults)
            {
                if (strResults.Value != null)
                {
                    Countrycodefixtype = (Country.CountrycodefixType)Enum.Parse(typeof(Country.CountrycodefixType), strResults.Value, true);
                }
            }
            foreach (XElement strResults in from strResults in confdoc.Element("config").Elements("ShowScrlBrs")
                                            select strResults)
            {

                ShowScrollbars = Convert.ToBoolean(strResults.Value);
            }
            foreach (XElement strResults in from strResults in confdoc.Element("config").Elements("Wsh")
                                            select strResults)
            {

                Phonenumber.WashPhonenumbers = Convert.ToBoolean(strResults.Value);
            }

            foreach (XElement strResults in from strResults in confdoc.Element("config").Elements("PcCchng")
                                            select strResults)
            {

                Contacts.CachePictures = Convert.ToBoolean(strResults.Value);
            }
            // Attribute t holds the check interval and l the last check time. Unlike the other
            // enums here, t is parsed case-sensitively. Any failure, including a missing
            // attribute, is swallowed and keeps the earlier values.
            foreach (XElement strResults in from strResults in confdoc.Element("config").Elements("vChk")
                                            select strResults)
            {
                try
                {
                    if (strResults.Attribute("t").Value != null)
                    {
                        Peldalio.Modules.Version.Cache.AutoCheckIntervall = (VersionCheckingType)Enum.Parse(
                            typeof(VersionCheckingType), strResults.Attribute("t").Value, false);
                    }
                    if (strResults.Attribute("l").Value != null)
                    {
                        // Reads the invariant sortable form, such as yyyy-MM-ddTHH:mm:ss, that
                        // WriteUserConfigToFile writes, so the round trip does not depend on the
                        // machine's culture.
                        Peldalio.Modules.Version.Cache.LastChecked = Convert.ToDateTime(strResults.Attribute("l").Value, System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
                catch { }
            }


        }
        /// <summary>
        /// Builds the private document from the current static values, saves it to
        /// UserConfigFileName and returns it, so the caller can read from it without loading the
        /// file again. DefaultCountry must be set, since its Name is written.
        /// </summary>
        public static XDocument WriteUserConfigToFile()
        {
            if (Filename_global == "") DetermineFilenames();
            XDocument UserSettings = new XDocument(
                    new XDeclaration("1.0", "utf-8", "yes"),
                    new XComment("Personal configfile GarleTo"),
                    new XElement("config", new XAttribute("version", "1.0"),
                        new XElement("vChk", new XAttribute("t", Peldalio.Modules.Version.Cache.AutoCheckIntervall.ToString()), new XAttribute("l", Peldalio.Modules.Version.Cache.LastChecked.ToString("s", System.Globalization.CultureInfo.InvariantCulture))),
                        new XElement("AutoDelExctDpl", AutoDeleteExactDuplicates.ToString()),
                        new XElement("AutoSip", AutoHandleSIP.ToString()),
                        new XElement("CcSpr", Contact.SeperatorBetweenCountrycodeAndNumber.ToString()),
                        new XElement("Wsh", Phonenumber.WashPhonenumbers.ToString()),
                        new XElement("ShowScrlBrs", ShowScrollbars.ToString()),
                        new XElement("PcCchng", Contacts.CachePictures.ToString()),
                        new XElement("DefCntry", DefaultCountry.Name),
                        new XElement("DefCcType", Countrycodefixtype.ToString()),
                        new XElement("ConDupType", Settings.Duplicate.TypeOfCheck.ToString())))

                        
                        ;
            // Save replaces any existing file at that path.
            UserSettings.Save(UserConfigFileName);
            return UserSettings;
        }
        #endregion Methods



    }
}
