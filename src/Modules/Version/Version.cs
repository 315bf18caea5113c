using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Xml.Linq;
using Peldalio.Modules.Skin;

namespace Peldalio.Modules.Version
{
    public enum VersionCheckingType
    {
        ManualyAndDailyAutomatic,
        ManualyOnly
    }

    public static class Cache
    {
        public static VersionCheckingType AutoCheckIntervall = VersionCheckingType.ManualyOnly;
        public static DateTime LastChecked = DateTime.MinValue;

        /// <summary>The running program's version; the program sets it at start.</summary>
        public static string VersionNo = "";

        /// <summary>
        /// Where the version service answers. The environment variable PELDALIO_VERSION_SERVICE
        /// points it elsewhere, such as a file:// address on this machine.
        /// </summary>
        public static string ServiceAddress = Environment.GetEnvironmentVariable("PELDALIO_VERSION_SERVICE") ?? "http://www.appmaker.example/version/TF.xml";
    }

    /// <summary>One version in the service's answer: &lt;version no="2.2.0" date="01.12.2026"&gt;changes&lt;/version&gt;.</summary>
    public class VersionInfo
    {
        public System.Version Number;
        public string Date;
        public string Changes;
    }

    public static class VersionService
    {
        /// <summary>Asks the version service for every version it knows, oldest first; throws when
        /// the lookup fails.</summary>
        public static List<VersionInfo> Fetch()
        {
            Cache.LastChecked = DateTime.Now;
            string answer;
            using (WebClient client = new WebClient())
                answer = client.DownloadString(Cache.ServiceAddress);
            return XDocument.Parse(answer).Root.Elements("version")
                .Select(v => new VersionInfo { Number = new System.Version((string)v.Attribute("no")), Date = (string)v.Attribute("date"), Changes = v.Value.Trim() })
                .OrderBy(v => v.Number).ToList();
        }

        /// <summary>The versions newer than the running one.</summary>
        public static List<VersionInfo> Newer(List<VersionInfo> Versions)
        {
            System.Version running = new System.Version(Cache.VersionNo);
            return Versions.Where(v => v.Number > running).ToList();
        }

        /// <summary>
        /// With daily checking on, asks the service at most once a day; gives the newest version
        /// number when it is newer than the running one, else "". A failed lookup stays silent.
        /// </summary>
        public static string DailyCheck()
        {
            if (Cache.AutoCheckIntervall != VersionCheckingType.ManualyAndDailyAutomatic || Cache.LastChecked.Date >= DateTime.Today)
                return "";
            try
            {
                List<VersionInfo> newer = Newer(Fetch());
                return newer.Count > 0 ? newer.Last().Number.ToString() : "";
            }
            catch (Exception)
            {
                return "";
            }
        }
    }

    /// <summary>The version screens; Back shows the caller again.</summary>
    public class frmMainmenu : SkinningSettingsMenu
    {
        private Form _caller;

        /// <summary>Asks the version service, then says whether a newer version than the running one
        /// exists and shows its change log.</summary>
        public void ManualVersionCheckMenu_show(Form Caller)
        {
            ShowVersions(Caller, "ManualVersionCheckMenu", "Check updates", true);
        }

        /// <summary>The change log from the running version up to the newest.</summary>
        public void VersionDifferenceMenu_showAndFetchChangeLog(Form Caller)
        {
            ShowVersions(Caller, "VersionDifferenceMenu", "New version", false);
        }

        private void ShowVersions(Form Caller, string MenuID, string Heading, bool TellWhetherNewer)
        {
            _caller = Caller;
            Show(MenuID, "Please wait...", new Buttons(), "", "");
            ProgressBar_justText("Checking for new version...");
            Buttons b = new Buttons();
            try
            {
                List<VersionInfo> newer = VersionService.Newer(VersionService.Fetch());
                if (TellWhetherNewer)
                {
                    if (newer.Count > 0)
                        b.Add(new ButtonInfo("Version " + newer.Last().Number + " is available! You have version " + Cache.VersionNo + ".", FontFormatType.Green));
                    else
                        b.Add(new ButtonInfo("You have the newest version (" + Cache.VersionNo + ").", FontFormatType.Bold));
                    b.Add(new ButtonInfo());
                }
                if (newer.Count > 0)
                    b.Add(new ButtonInfo("Changes since your version:", FontFormatType.Normal));
                foreach (VersionInfo v in Enumerable.Reverse(newer))
                {
                    b.Add(new ButtonInfo());
                    b.Add(new ButtonInfo(v.Number + " (" + v.Date + ")", FontFormatType.Heading));
                    b.Add(new ButtonInfo(v.Changes, FontFormatType.Normal));
                }
            }
            catch (Exception e)
            {
                b.Add(new ButtonInfo("Unable to check for new version:", FontFormatType.RedItalics));
                b.Add(new ButtonInfo(e.Message, FontFormatType.Normal));
            }
            Show(MenuID, Heading, b, BUTTON_BACK_TEXT, "");
        }

        protected override void ButtonPress(int ButtonID)
        {
            switch (ButtonID)
            {
                case (int)ButtonsWithin.Buttons.SoftKeySB_1:
                case (int)ButtonsWithin.Buttons.CornerSB_1:
                    _caller.Show();
                    Close();
                    break;
            }
        }
    }
}
