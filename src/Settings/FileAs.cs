/*
 * Holds the static default name layout SetFileAsToDefault uses; NotSelected makes FileAsTest
 * return FileAs unchanged.
 */
namespace Peldalio.Settings
{
    public static class FileAs
    {
        //Be carefull to change this value
        public enum fileAsType
        {
            NotSelected,
            FirstLast,
            FirstMiddleLast,
            LastFirst,
            LastMiddleFirst
        }
        public static fileAsType Default;
    }
}
