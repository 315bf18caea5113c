namespace Peldalio.Settings
{
    public static class Duplicate
    {
        //Be carefull to change this value
        public enum checkType
        {
            NotSelected,
            All,
            Name,
            ContactInfo
        }
        public static checkType TypeOfCheck;
    }
}
