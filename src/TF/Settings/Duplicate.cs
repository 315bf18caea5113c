/*
 * Process-wide duplicate check mode read by Contacts; defaults to NotSelected, matching nothing.
 */
namespace Peldalio.TF.Settings
{
    public static class Duplicate
    {
        public static checkType TypeOfCheck;

        public enum checkType { NotSelected, All, Name, ContactInfo, Exact};
    }
}
