/*
 * Pairs a country name with its dial code and renders the code in one of four prefix styles.
 */
namespace Peldalio.TF
{
    public class Country
    {
        public string Name { get; set; }
        public string DialCode { get; set; }

        public enum CountrycodefixType
        {
            plus,
            plusparenthesis,
            zerozero,
            zerozeroparenthesis
        };

        public Country(string Name, string DialCode)
        {
            this.Name = Name;
            this.DialCode = DialCode;
        }

        /// <summary>
        /// Wraps the stored code in the chosen prefix; for example, code 49 gives +49, (+49), 0049
        /// or (0049). Any other enum value returns the code unchanged.
        /// </summary>
        public string FormatedDialCode(CountrycodefixType Format)
        {
            switch (Format)
            {
                case CountrycodefixType.plus: return "+" + this.DialCode;
                case CountrycodefixType.plusparenthesis: return "(+" + this.DialCode + ")";
                case CountrycodefixType.zerozero: return "00" + this.DialCode;
                case CountrycodefixType.zerozeroparenthesis: return "(00" + this.DialCode + ")";
                default: return this.DialCode;
            }
        }


    }
}
