/*
 * Keeps one shared, in-memory table of country entries, each built from a name and a digit string,
 * and answers two lookups against it. FillCountryList must run first: until then the static List
 * is empty, so isValidCountrycode reports false for every code and GetCountry returns null.
 * isValidCountrycode matches on DialCode and GetCountry matches on Name. Both use exact string
 * equality over the same List, so any change a caller makes to List is seen by both lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Peldalio.TF
{
    /// <summary>
    /// Every member is static, so an instance carries no data and all callers share the one table.
    /// </summary>
    public class Countries
    {
        /// <summary>
        /// The field is public and writable, so other code can add or remove entries or replace the
        /// whole list. Each lookup reads whatever List refers to at the moment it is called.
        /// </summary>
        public static List<Country> List = new List<Country>();

        /// <summary>
        /// Returns true when at least one entry's DialCode equals the argument exactly, using
        /// ordinal, case-sensitive string equality with no trimming. A code stored as "44" is
        /// matched by "44" but not by "+44", " 44" or "044", which all give false.
        /// </summary>
        public static bool isValidCountrycode(string countrycode)
        {
            // Count() walks the whole list even after the first hit. A code shared by several
            // entries still just yields true, so duplicates never change the answer.
            if (List.Where(c => c.DialCode == countrycode).Count() < 1)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Rebuilds the table from scratch with a fixed set of entries, in the order written. The
        /// order matters only to GetCountry, which returns the first name match.
        /// </summary>
        public static void FillCountryList()
        {
            // Without this Clear, a second call would append another copy of every entry. The
            // lookups would give the same answers, but the list would grow on each call.
            List.Clear();
            // The second argument is always a bare digit string with no leading plus sign or
            // spaces, so the table holds no formatted forms of a code.
            List.Add(new Country("Afghanistan", "93"));
            List.Add(new Country("Albania", "355"));
            List.Add(new Country("Algeria", "213"));
            List.Add(new Country("Andorra", "376"));
            List.Add(new Country("Angola", "244"));
            // The same digit string can appear more than once. "672" is given here and again for
            // Australian External Territories and Norfolk Island, so a code does not identify a
            // single entry.
            List.Add(new Country("Antarctica", "672"));
            List.Add(new Country("Argentina", "54"));
            List.Add(new Country("Armenia", "374"));
            List.Add(new Country("Aruba", "297"));
            List.Add(new Country("Ascension", "247"));
            List.Add(new Country("Australia", "61"));
            List.Add(new Country("Australian External Territories", "672"));
            List.Add(new Country("Austria", "43"));
            List.Add(new Country("Azerbaijan", "994"));
            List.Add(new Country("Bahrain", "973"));
            List.Add(new Country("Bangladesh", "880"));
            List.Add(new Country("Belarus", "375"));
            List.Add(new Country("Belgium", "32"));
            List.Add(new Country("Belize", "501"));
            List.Add(new Country("Benin", "229"));
            List.Add(new Country("Bhutan", "975"));
            List.Add(new Country("Bolivia", "591"));
            List.Add(new Country("Bosnia & Herzegovina", "387"));
            List.Add(new Country("Botswana", "267"));
            List.Add(new Country("Brazil", "55"));
            List.Add(new Country("Brunei Darussalam", "673"));
            List.Add(new Country("Bulgaria", "359"));
            List.Add(new Country("Burkina Faso", "226"));
            List.Add(new Country("Burundi", "257"));
            List.Add(new Country("Cambodia", "855"));
            List.Add(new Country("Cameroon", "237"));
            // Canada and United States of America both get "1", just as Kazakhstan and Russia both
            // get "7". A lookup by code alone cannot tell them apart.
            List.Add(new Country("Canada", "1"));
            List.Add(new Country("Cape Verde Islands", "238"));
            List.Add(new Country("Central African Republic", "236"));
            List.Add(new Country("Chad", "235"));
            List.Add(new Country("Chatham Island (New Zealand)", "64"));
            List.Add(new Country("Chile", "56"));
            List.Add(new Country("China", "86"));
            List.Add(new Country("Cocos-Keeling Islands", "61"));
            List.Add(new Country("Colombia", "57"));
            List.Add(new Country("Comoros", "269"));
            List.Add(new Country("Congo", "242"));
            List.Add(new Country("Congo DemRep(former Zaire)", "243"));
            List.Add(new Country("Cook Islands", "682"));
            List.Add(new Country("Costa Rica", "506"));
            List.Add(new Country("Côte d'Ivoire (Ivory Coast)", "225"));
            List.Add(new Country("Croatia", "385"));
            List.Add(new Country("Cuba", "53"));
            // Codes are not all one to three digits long. This one and Guantanamo Bay further down
            // have four, so codes in the table run from one digit ("1", "7") to four.
            List.Add(new Country("Cuba (Guantanamo Bay)", "5399"));
            List.Add(new Country("Curaçao", "599"));
            List.Add(new Country("Cyprus", "357"));
            List.Add(new Country("Czech Republic", "420"));
            List.Add(new Country("Denmark", "45"));
            List.Add(new Country("Diego Garcia", "246"));
            List.Add(new Country("Djibouti", "253"));
            List.Add(new Country("East Timor", "670"));
            List.Add(new Country("Easter Island", "56"));
            List.Add(new Country("Ecuador", "593"));
            List.Add(new Country("Egypt", "20"));
            List.Add(new Country("El Salvador", "503"));
            List.Add(new Country("Equatorial Guinea", "240"));
            List.Add(new Country("Eritrea", "291"));
            List.Add(new Country("Estonia", "372"));
            List.Add(new Country("Ethiopia", "251"));
            List.Add(new Country("Falkland Islands (Malvinas)", "500"));
            List.Add(new Country("Faroe Islands", "298"));
            List.Add(new Country("Fiji Islands", "679"));
            List.Add(new Country("Finland", "358"));
            List.Add(new Country("France", "33"));
            List.Add(new Country("French Antilles", "596"));
            List.Add(new Country("French Guiana", "594"));
            List.Add(new Country("French Polynesia", "689"));
            List.Add(new Country("Gabonese Republic", "241"));
            List.Add(new Country("Gambia", "220"));
            List.Add(new Country("Georgia", "995"));
            List.Add(new Country("Germany", "49"));
            List.Add(new Country("Ghana", "233"));
            List.Add(new Country("Gibraltar", "350"));
            List.Add(new Country("Greece", "30"));
            List.Add(new Country("Greenland", "299"));
            List.Add(new Country("Guadeloupe", "590"));
            // Repeats the Cuba (Guantanamo Bay) code under a second name, so both names resolve
            // through GetCountry while the code appears twice.
            List.Add(new Country("Guantanamo Bay", "5399"));
            List.Add(new Country("Guatemala", "502"));
            List.Add(new Country("Guinea-Bissau", "245"));
            // Entries are only roughly alphabetical: Guinea-Bissau is added before Guinea. Code
            // that needs a sorted list should sort it itself rather than rely on insertion order.
            List.Add(new Country("Guinea", "224"));
            List.Add(new Country("Guyana", "592"));
            List.Add(new Country("Haiti", "509"));
            List.Add(new Country("Honduras", "504"));
            List.Add(new Country("Hong Kong", "852"));
            List.Add(new Country("Hungary", "36"));
            List.Add(new Country("Iceland", "354"));
            List.Add(new Country("India", "91"));
            List.Add(new Country("Indonesia", "62"));
            List.Add(new Country("Iran", "98"));
            List.Add(new Country("Iraq", "964"));
            List.Add(new Country("Ireland", "353"));
            List.Add(new Country("Israel", "972"));
            List.Add(new Country("Italy", "39"));
            List.Add(new Country("Japan", "81"));
            List.Add(new Country("Jordan", "962"));
            List.Add(new Country("Kazakhstan", "7"));
            List.Add(new Country("Kenya", "254"));
            List.Add(new Country("Kiribati", "686"));
            List.Add(new Country("Korea (North)", "850"));
            List.Add(new Country("Korea (South)", "82"));
            List.Add(new Country("Kuwait", "965"));
            List.Add(new Country("Kyrgyz Republic", "996"));
            List.Add(new Country("Laos", "856"));
            List.Add(new Country("Latvia", "371"));
            List.Add(new Country("Lebanon", "961"));
            List.Add(new Country("Lesotho", "266"));
            List.Add(new Country("Liberia", "231"));
            List.Add(new Country("Libya", "218"));
            List.Add(new Country("Liechtenstein", "423"));
            List.Add(new Country("Lithuania", "370"));
            List.Add(new Country("Luxembourg", "352"));
            List.Add(new Country("Macao", "853"));
            List.Add(new Country("Macedonia", "389"));
            List.Add(new Country("Madagascar", "261"));
            List.Add(new Country("Malawi", "265"));
            List.Add(new Country("Malaysia", "60"));
            List.Add(new Country("Maldives", "960"));
            List.Add(new Country("Mali Republic", "223"));
            List.Add(new Country("Malta", "356"));
            List.Add(new Country("Marshall Islands", "692"));
            List.Add(new Country("Martinique", "596"));
            List.Add(new Country("Mauritania", "222"));
            List.Add(new Country("Mauritius", "230"));
            List.Add(new Country("Mayotte Island", "269"));
            List.Add(new Country("Mexico", "52"));
            List.Add(new Country("Micronesia", "691"));
            List.Add(new Country("Moldova", "373"));
            List.Add(new Country("Monaco", "377"));
            List.Add(new Country("Mongolia", "976"));
            List.Add(new Country("Montenegro", "382"));
            List.Add(new Country("Morocco", "212"));
            List.Add(new Country("Mozambique", "258"));
            List.Add(new Country("Myanmar", "95"));
            List.Add(new Country("Namibia", "264"));
            List.Add(new Country("Nauru", "674"));
            List.Add(new Country("Nepal", "977"));
            List.Add(new Country("Netherlands", "31"));
            List.Add(new Country("Netherlands Antilles", "599"));
            List.Add(new Country("New Caledonia", "687"));
            List.Add(new Country("New Zealand", "64"));
            List.Add(new Country("Nicaragua", "505"));
            List.Add(new Country("Niger", "227"));
            List.Add(new Country("Nigeria", "234"));
            List.Add(new Country("Niue", "683"));
            List.Add(new Country("Norfolk Island", "672"));
            List.Add(new Country("Norway", "47"));
            List.Add(new Country("Oman", "968"));
            List.Add(new Country("Pakistan", "92"));
            List.Add(new Country("Palau", "680"));
            List.Add(new Country("Palestinian Settlements", "970"));
            List.Add(new Country("Panama", "507"));
            List.Add(new Country("Papua New Guinea", "675"));
            List.Add(new Country("Paraguay", "595"));
            List.Add(new Country("Peru", "51"));
            List.Add(new Country("Philippines", "63"));
            List.Add(new Country("Poland", "48"));
            List.Add(new Country("Portugal", "351"));
            List.Add(new Country("Qatar", "974"));
            List.Add(new Country("Réunion Island", "262"));
            List.Add(new Country("Romania", "40"));
            List.Add(new Country("Russia", "7"));
            List.Add(new Country("Rwandese Republic", "250"));
            List.Add(new Country("St. Helena", "290"));
            List.Add(new Country("St. Pierre & Miquelon", "508"));
            List.Add(new Country("Samoa", "685"));
            List.Add(new Country("San Marino", "378"));
            List.Add(new Country("São Tomé and Principe", "239"));
            List.Add(new Country("Saudi Arabia", "966"));
            List.Add(new Country("Senegal", "221"));
            List.Add(new Country("Serbia", "381"));
            List.Add(new Country("Seychelles Republic", "248"));
            List.Add(new Country("Sierra Leone", "232"));
            List.Add(new Country("Singapore", "65"));
            List.Add(new Country("Slovak Republic", "421"));
            List.Add(new Country("Slovenia", "386"));
            List.Add(new Country("Solomon Islands", "677"));
            List.Add(new Country("Somali Democratic Republic", "252"));
            List.Add(new Country("South Africa", "27"));
            List.Add(new Country("Spain", "34"));
            List.Add(new Country("Sri Lanka", "94"));
            List.Add(new Country("Sudan", "249"));
            List.Add(new Country("Suriname", "597"));
            List.Add(new Country("Swaziland", "268"));
            List.Add(new Country("Sweden", "46"));
            List.Add(new Country("Switzerland", "41"));
            List.Add(new Country("Syria", "963"));
            List.Add(new Country("Taiwan", "886"));
            List.Add(new Country("Tajikistan", "992"));
            List.Add(new Country("Tanzania", "255"));
            List.Add(new Country("Thailand", "66"));
            List.Add(new Country("Timor Leste", "670"));
            List.Add(new Country("Togolese Republic", "228"));
            List.Add(new Country("Tokelau", "690"));
            List.Add(new Country("Tonga Islands", "676"));
            List.Add(new Country("Tunisia", "216"));
            List.Add(new Country("Turkey", "90"));
            List.Add(new Country("Turkmenistan", "993"));
            List.Add(new Country("Tuvalu", "688"));
            List.Add(new Country("Uganda", "256"));
            List.Add(new Country("Ukraine", "380"));
            List.Add(new Country("United Arab Emirates", "971"));
            List.Add(new Country("United Kingdom", "44"));
            List.Add(new Country("United States of America", "1"));
            List.Add(new Country("Uruguay", "598"));
            List.Add(new Country("Uzbekistan", "998"));
            List.Add(new Country("Vanuatu", "678"));
            List.Add(new Country("Vatican City", "39"));
            List.Add(new Country("Venezuela", "58"));
            List.Add(new Country("Vietnam", "84"));
            List.Add(new Country("Wake Island", "808"));
            List.Add(new Country("Wallis and Futuna Islands", "681"));
            List.Add(new Country("Yemen", "967"));
            List.Add(new Country("Zambia", "260"));
            // Shares its code with Tanzania. Other repeated codes include "599", "596", "269",
            // "670", "64", "61", "56" and "39", each given to two entries.
            List.Add(new Country("Zanzibar", "255"));
            // This is the last entry added. GetCountry returns null for any name not listed in
            // this method.
            List.Add(new Country("Zimbabwe", "263"));
        }


        /// <summary>
        /// Returns the first entry whose Name equals the argument exactly and case-sensitively, or
        /// null when none does, including before FillCountryList has run. For example, "Korea
        /// (South)" must be passed with its brackets and exact casing; "korea (south)" gives null.
        /// </summary>
        public static Country GetCountry(string Name)
        {
            // FirstOrDefault makes a repeated name harmless: the entry added earliest wins, and
            // any later entry with that name is never returned.
            return List.Where(c => c.Name == Name).FirstOrDefault();
        }
    }
}
