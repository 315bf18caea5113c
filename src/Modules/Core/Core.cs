using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

namespace Peldalio.Modules.Core
{
    /// <summary>Dates as text in the "trine" format, DD.MM.YYYY.</summary>
    public static class Convert
    {
        private const string TrineDateFormat = "dd.MM.yyyy";

        public static string Datetime2trineDate(DateTime Date)
        {
            return Date.ToString(TrineDateFormat, CultureInfo.InvariantCulture);
        }

        public static DateTime Trinedate2datetime(string TrineDate)
        {
            return DateTime.ParseExact(TrineDate, TrineDateFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>Reads a date typed as D.M.YYYY or DD.MM.YYYY and gives it as DD.MM.YYYY; throws
        /// FormatException on anything else.</summary>
        public static string TryToFormatToTrinedate(string Text)
        {
            return Datetime2trineDate(DateTime.ParseExact(Text.Trim(), "d.M.yyyy", CultureInfo.InvariantCulture));
        }

        public static bool IsDigitsOnly(string Text)
        {
            return Text.Length > 0 && Text.All(char.IsDigit);
        }
    }

    /// <summary>The device's software keyboard (SIP).</summary>
    public static class Keyboard
    {
        private static readonly InputPanel _inputPanel = new InputPanel();

        public static void SIP_show(bool OnlyOnPocketPC)
        {
            if (!OnlyOnPocketPC || Platform.IsPocketPC())
                _inputPanel.Enabled = true;
        }

        public static void SIP_hide(bool OnlyOnPocketPC)
        {
            if (!OnlyOnPocketPC || Platform.IsPocketPC())
                _inputPanel.Enabled = false;
        }
    }

    public static class Platform
    {
        /// <summary>True on a device with a pointer (touch screen), as a Pocket PC; false on a
        /// keys-only Smartphone.</summary>
        public static bool IsPocketPC()
        {
            return SystemInformation.MousePresent;
        }
    }

    public static class Version
    {
        public static void GotoPeldalioSeries()
        {
            OpenAddress("http://www.mobilesuite.example");
        }

        /// <summary>Hands a web address to the desktop's opener: xdg-open on Unix, where Mono's
        /// shell execute of an address fails.</summary>
        public static void OpenAddress(string Address)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                Process.Start("xdg-open", Address);
            else
                Process.Start(Address);
        }
    }
}
