/*
 * Pairs a display name with a dial code string, both settable after construction.
 */
namespace Peldalio
{
    public class Country
    {
        public string Name { get; set; }
        public string DialCode { get; set; }

        public Country(string Name, string DialCode)
        {
            this.Name = Name;
            this.DialCode = DialCode;
        }
    }
}
