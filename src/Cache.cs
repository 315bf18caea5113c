/*
 * Holds program-wide state in public static fields: a version string, the list of countries with
 * their dial codes, and the index of the default country. FillCountryList clears and rebuilds that
 * list in a fixed order, and each entry's position is what other code relies on.
 * frmCountryCodeStart adds one combo box item per entry in list order, so a combo index and a list
 * index name the same country. DefaultCountryCode is such an index: it is read to preselect the
 * combo box and overwritten with the user's choice. FillCountryList therefore has to run before
 * frmCountryCodeStart is constructed.
 */
using System.Collections.Generic;

namespace Peldalio
{
    // Lets all other parts in the program read from and write to the cache.
    public static class Cache
    {
        /// <summary>
        /// Public, static and not readonly, so any code can replace it at run time; nothing in this
        /// class reads it.
        /// </summary>
        public static string VersionNo = "v1.1";

        /// <summary>
        /// One shared instance for the whole program, which starts empty and stays empty until
        /// FillCountryList runs. Callers get the live list, so adding, removing or reordering
        /// entries from elsewhere changes what every form sees and shifts which country
        /// DefaultCountryCode points at.
        /// </summary>
        public static List<Country> Countries = new List<Country>();

        /// <summary>
        /// An index into Countries, not a dial code: frmCountryCodeStart assigns it to the combo
        /// box SelectedIndex and later writes the user's SelectedIndex back into it. With the list
        /// as FillCountryList builds it, index 150 is the 151st Add call, Norway (+47). Valid
        /// values run from 0 to 219 for the 220 entries; any other value except -1 makes that
        /// SelectedIndex assignment throw ArgumentOutOfRangeException, and so does every value
        /// except -1 while the list is still empty.
        /// </summary>
        public static int DefaultCountryCode = 150;

        /// <summary>
        /// Rebuilds Countries from the literal entries below and touches no other field, so
        /// DefaultCountryCode keeps its old number even if the list it indexes has changed.
        /// </summary>
        public static void FillCountryList()
        {
            // Clearing first makes repeated calls leave the same 220 entries instead of appending
            // another copy. A combo box filled earlier keeps its own item strings, because it was
            // given text, not the Country objects.
            Countries.Clear();

            // Index 0. Each entry's position is its index for the combo box and for
            // DefaultCountryCode, so inserting or deleting an entry above Norway (index 150)
            // changes which country the default selects. Dial codes are strings with a leading
            // plus and one to four digits, shown as they are in the combo item text, e.g.
            // "Afghanistan (+93)".
            Countries.Add(new Country("Afghanistan", "+93"));
            Countries.Add(new Country("Albania", "+355"));
            Countries.Add(new Country("Algeria", "+213"));
            Countries.Add(new Country("Andorra", "+376"));
            Countries.Add(new Country("Angola", "+244"));
            // Index 5. The code +672 also appears at index 11 and at index 149 (Norfolk Island),
            // so a dial code does not identify a single entry, and a search by code that stops at
            // the first match returns this one.
            Countries.Add(new Country("Antarctica", "+672"));
            Countries.Add(new Country("Argentina", "+54"));
            Countries.Add(new Country("Armenia", "+374"));
            Countries.Add(new Country("Aruba", "+297"));
            Countries.Add(new Country("Ascension", "+247"));
            Countries.Add(new Country("Australia", "+61"));
            Countries.Add(new Country("Australian External Territories", "+672"));
            Countries.Add(new Country("Austria", "+43"));
            Countries.Add(new Country("Azerbaijan", "+994"));
            Countries.Add(new Country("Bahrain", "+973"));
            Countries.Add(new Country("Bangladesh", "+880"));
            Countries.Add(new Country("Belarus", "+375"));
            Countries.Add(new Country("Belgium", "+32"));
            Countries.Add(new Country("Belize", "+501"));
            Countries.Add(new Country("Benin", "+229"));
            Countries.Add(new Country("Bhutan", "+975"));
            Countries.Add(new Country("Bolivia", "+591"));
            Countries.Add(new Country("Bosnia & Herzegovina", "+387"));
            Countries.Add(new Country("Botswana", "+267"));
            Countries.Add(new Country("Brazil", "+55"));
            Countries.Add(new Country("Brunei Darussalam", "+673"));
            Countries.Add(new Country("Bulgaria", "+359"));
            Countries.Add(new Country("Burkina Faso", "+226"));
            Countries.Add(new Country("Burundi", "+257"));
            Countries.Add(new Country("Cambodia", "+855"));
            Countries.Add(new Country("Cameroon", "+237"));
            // Index 31 shares +1 with United States of America at index 207, so a first-match
            // lookup by code returns Canada.
            Countries.Add(new Country("Canada", "+1"));
            Countries.Add(new Country("Cape Verde Islands", "+238"));
            Countries.Add(new Country("Central African Republic", "+236"));
            Countries.Add(new Country("Chad", "+235"));
            Countries.Add(new Country("Chatham Island (New Zealand)", "+64"));
            Countries.Add(new Country("Chile", "+56"));
            Countries.Add(new Country("China", "+86"));
            Countries.Add(new Country("Cocos-Keeling Islands", "+61"));
            Countries.Add(new Country("Colombia", "+57"));
            Countries.Add(new Country("Comoros", "+269"));
            Countries.Add(new Country("Congo", "+242"));
            Countries.Add(new Country("Congo DemRep(former Zaire)", "+243"));
            Countries.Add(new Country("Cook Islands", "+682"));
            Countries.Add(new Country("Costa Rica", "+506"));
            // Names like this one contain non-ASCII characters. They are plain string literals and
            // reach the combo box unchanged, so the source file's encoding has to keep them
            // intact.
            Countries.Add(new Country("Côte d'Ivoire (Ivory Coast)", "+225"));
            Countries.Add(new Country("Croatia", "+385"));
            Countries.Add(new Country("Cuba", "+53"));
            // Index 48. "+5399" is the longest code in the list at four digits, and Guantanamo Bay
            // at index 81 carries the same code. Code that splits a number by dial-code length
            // cannot assume three digits or fewer.
            Countries.Add(new Country("Cuba (Guantanamo Bay)", "+5399"));
            Countries.Add(new Country("Curaçao", "+599"));
            Countries.Add(new Country("Cyprus", "+357"));
            Countries.Add(new Country("Czech Republic", "+420"));
            Countries.Add(new Country("Denmark", "+45"));
            Countries.Add(new Country("Diego Garcia", "+246"));
            Countries.Add(new Country("Djibouti", "+253"));
            Countries.Add(new Country("East Timor", "+670"));
            Countries.Add(new Country("Easter Island", "+56"));
            Countries.Add(new Country("Ecuador", "+593"));
            Countries.Add(new Country("Egypt", "+20"));
            Countries.Add(new Country("El Salvador", "+503"));
            Countries.Add(new Country("Equatorial Guinea", "+240"));
            Countries.Add(new Country("Eritrea", "+291"));
            Countries.Add(new Country("Estonia", "+372"));
            Countries.Add(new Country("Ethiopia", "+251"));
            Countries.Add(new Country("Falkland Islands (Malvinas)", "+500"));
            Countries.Add(new Country("Faroe Islands", "+298"));
            Countries.Add(new Country("Fiji Islands", "+679"));
            Countries.Add(new Country("Finland", "+358"));
            Countries.Add(new Country("France", "+33"));
            Countries.Add(new Country("French Antilles", "+596"));
            Countries.Add(new Country("French Guiana", "+594"));
            Countries.Add(new Country("French Polynesia", "+689"));
            Countries.Add(new Country("Gabonese Republic", "+241"));
            Countries.Add(new Country("Gambia", "+220"));
            Countries.Add(new Country("Georgia", "+995"));
            Countries.Add(new Country("Germany", "+49"));
            Countries.Add(new Country("Ghana", "+233"));
            Countries.Add(new Country("Gibraltar", "+350"));
            Countries.Add(new Country("Greece", "+30"));
            Countries.Add(new Country("Greenland", "+299"));
            Countries.Add(new Country("Guadeloupe", "+590"));
            Countries.Add(new Country("Guantanamo Bay", "+5399"));
            Countries.Add(new Country("Guatemala", "+502"));
            // Index 83 comes before Guinea at index 84, so the list is not in strict alphabetical
            // order. FillCountryList does not sort it, and sorting it would move entries and
            // change what DefaultCountryCode points at.
            Countries.Add(new Country("Guinea-Bissau", "+245"));
            Countries.Add(new Country("Guinea", "+224"));
            Countries.Add(new Country("Guyana", "+592"));
            Countries.Add(new Country("Haiti", "+509"));
            Countries.Add(new Country("Honduras", "+504"));
            Countries.Add(new Country("Hong Kong", "+852"));
            Countries.Add(new Country("Hungary", "+36"));
            Countries.Add(new Country("Iceland", "+354"));
            Countries.Add(new Country("India", "+91"));
            Countries.Add(new Country("Indonesia", "+62"));
            Countries.Add(new Country("Iran", "+98"));
            Countries.Add(new Country("Iraq", "+964"));
            Countries.Add(new Country("Ireland", "+353"));
            Countries.Add(new Country("Israel", "+972"));
            // Index 97 shares +39 with Vatican City at index 211.
            Countries.Add(new Country("Italy", "+39"));
            Countries.Add(new Country("Japan", "+81"));
            Countries.Add(new Country("Jordan", "+962"));
            // Index 100 shares +7 with Russia at index 165.
            Countries.Add(new Country("Kazakhstan", "+7"));
            Countries.Add(new Country("Kenya", "+254"));
            Countries.Add(new Country("Kiribati", "+686"));
            Countries.Add(new Country("Korea (North)", "+850"));
            Countries.Add(new Country("Korea (South)", "+82"));
            Countries.Add(new Country("Kuwait", "+965"));
            Countries.Add(new Country("Kyrgyz Republic", "+996"));
            Countries.Add(new Country("Laos", "+856"));
            Countries.Add(new Country("Latvia", "+371"));
            Countries.Add(new Country("Lebanon", "+961"));
            Countries.Add(new Country("Lesotho", "+266"));
            Countries.Add(new Country("Liberia", "+231"));
            Countries.Add(new Country("Libya", "+218"));
            Countries.Add(new Country("Liechtenstein", "+423"));
            Countries.Add(new Country("Lithuania", "+370"));
            Countries.Add(new Country("Luxembourg", "+352"));
            Countries.Add(new Country("Macao", "+853"));
            Countries.Add(new Country("Macedonia", "+389"));
            Countries.Add(new Country("Madagascar", "+261"));
            Countries.Add(new Country("Malawi", "+265"));
            Countries.Add(new Country("Malaysia", "+60"));
            Countries.Add(new Country("Maldives", "+960"));
            Countries.Add(new Country("Mali Republic", "+223"));
            Countries.Add(new Country("Malta", "+356"));
            Countries.Add(new Country("Marshall Islands", "+692"));
            Countries.Add(new Country("Martinique", "+596"));
            Countries.Add(new Country("Mauritania", "+222"));
            Countries.Add(new Country("Mauritius", "+230"));
            Countries.Add(new Country("Mayotte Island", "+269"));
            Countries.Add(new Country("Mexico", "+52"));
            Countries.Add(new Country("Micronesia", "+691"));
            Countries.Add(new Country("Moldova", "+373"));
            Countries.Add(new Country("Monaco", "+377"));
            Countries.Add(new Country("Mongolia", "+976"));
            Countries.Add(new Country("Montenegro", "+382"));
            Countries.Add(new Country("Morocco", "+212"));
            Countries.Add(new Country("Mozambique", "+258"));
            Countries.Add(new Country("Myanmar", "+95"));
            Countries.Add(new Country("Namibia", "+264"));
            Countries.Add(new Country("Nauru", "+674"));
            Countries.Add(new Country("Nepal", "+977"));
            Countries.Add(new Country("Netherlands", "+31"));
            Countries.Add(new Country("Netherlands Antilles", "+599"));
            Countries.Add(new Country("New Caledonia", "+687"));
            Countries.Add(new Country("New Zealand", "+64"));
            Countries.Add(new Country("Nicaragua", "+505"));
            Countries.Add(new Country("Niger", "+227"));
            Countries.Add(new Country("Nigeria", "+234"));
            Countries.Add(new Country("Niue", "+683"));
            Countries.Add(new Country("Norfolk Island", "+672"));
            // Index 150, the entry that DefaultCountryCode's starting value selects; its combo
            // item reads "Norway (+47)".
            Countries.Add(new Country("Norway", "+47"));
            Countries.Add(new Country("Oman", "+968"));
            Countries.Add(new Country("Pakistan", "+92"));
            Countries.Add(new Country("Palau", "+680"));
            Countries.Add(new Country("Palestinian Settlements", "+970"));
            Countries.Add(new Country("Panama", "+507"));
            Countries.Add(new Country("Papua New Guinea", "+675"));
            Countries.Add(new Country("Paraguay", "+595"));
            Countries.Add(new Country("Peru", "+51"));
            Countries.Add(new Country("Philippines", "+63"));
            Countries.Add(new Country("Poland", "+48"));
            Countries.Add(new Country("Portugal", "+351"));
            Countries.Add(new Country("Qatar", "+974"));
            Countries.Add(new Country("Réunion Island", "+262"));
            Countries.Add(new Country("Romania", "+40"));
            Countries.Add(new Country("Russia", "+7"));
            Countries.Add(new Country("Rwandese Republic", "+250"));
            Countries.Add(new Country("St. Helena", "+290"));
            Countries.Add(new Country("St. Pierre & Miquelon", "+508"));
            Countries.Add(new Country("Samoa", "+685"));
            Countries.Add(new Country("San Marino", "+378"));
            Countries.Add(new Country("São Tomé and Principe", "+239"));
            Countries.Add(new Country("Saudi Arabia", "+966"));
            Countries.Add(new Country("Senegal", "+221"));
            Countries.Add(new Country("Serbia", "+381"));
            Countries.Add(new Country("Seychelles Republic", "+248"));
            Countries.Add(new Country("Sierra Leone", "+232"));
            Countries.Add(new Country("Singapore", "+65"));
            Countries.Add(new Country("Slovak Republic", "+421"));
            Countries.Add(new Country("Slovenia", "+386"));
            Countries.Add(new Country("Solomon Islands", "+677"));
            Countries.Add(new Country("Somali Democratic Republic", "+252"));
            Countries.Add(new Country("South Africa", "+27"));
            Countries.Add(new Country("Spain", "+34"));
            Countries.Add(new Country("Sri Lanka", "+94"));
            Countries.Add(new Country("Sudan", "+249"));
            Countries.Add(new Country("Suriname", "+597"));
            Countries.Add(new Country("Swaziland", "+268"));
            Countries.Add(new Country("Sweden", "+46"));
            Countries.Add(new Country("Switzerland", "+41"));
            Countries.Add(new Country("Syria", "+963"));
            Countries.Add(new Country("Taiwan", "+886"));
            Countries.Add(new Country("Tajikistan", "+992"));
            Countries.Add(new Country("Tanzania", "+255"));
            Countries.Add(new Country("Thailand", "+66"));
            Countries.Add(new Country("Timor Leste", "+670"));
            Countries.Add(new Country("Togolese Republic", "+228"));
            Countries.Add(new Country("Tokelau", "+690"));
            Countries.Add(new Country("Tonga Islands", "+676"));
            Countries.Add(new Country("Tunisia", "+216"));
            Countries.Add(new Country("Turkey", "+90"));
            Countries.Add(new Country("Turkmenistan", "+993"));
            Countries.Add(new Country("Tuvalu", "+688"));
            Countries.Add(new Country("Uganda", "+256"));
            Countries.Add(new Country("Ukraine", "+380"));
            Countries.Add(new Country("United Arab Emirates", "+971"));
            Countries.Add(new Country("United Kingdom", "+44"));
            Countries.Add(new Country("United States of America", "+1"));
            Countries.Add(new Country("Uruguay", "+598"));
            Countries.Add(new Country("Uzbekistan", "+998"));
            Countries.Add(new Country("Vanuatu", "+678"));
            Countries.Add(new Country("Vatican City", "+39"));
            Countries.Add(new Country("Venezuela", "+58"));
            Countries.Add(new Country("Vietnam", "+84"));
            Countries.Add(new Country("Wake Island", "+808"));
            Countries.Add(new Country("Wallis and Futuna Islands", "+681"));
            Countries.Add(new Country("Yemen", "+967"));
            Countries.Add(new Country("Zambia", "+260"));
            Countries.Add(new Country("Zanzibar", "+255"));
            // Index 219 is the last entry, giving a Count of 220, so any DefaultCountryCode above
            // 219 is out of range for the combo box.
            Countries.Add(new Country("Zimbabwe", "+263"));
        }
    }
}
