/*
 * Holds the FileAs name orders a contact can be given, and the process-wide default,
 * FirstMiddleLast, that SetFileAsToDefault applies.
 */
namespace Peldalio.TF.Settings
{
    public static class FileAs
    {
        public static fileAsType Default = fileAsType.FirstMiddleLast;

        public enum fileAsType
        {
            NotSelected = 0,
            FirstLast = 1,
            FirstMiddleLast = 2,
            LastFirst = 3,
            LastFirstMiddle = 4,
            LastFirstCompany = 5,
            CompanyLastFirst = 6
        }
    }
}
