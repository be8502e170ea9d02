namespace COSystemLib
{
    /// <summary>
    /// Conversions shared by the business objects.
    /// </summary>
    public static class PublicFuction
    {
        /// <summary>
        /// Reads a whole number from text. Example: "12" or " 12 " gives 12; an empty string,
        /// "abc" or null gives 0.
        /// </summary>
        public static int CStrToInt(string value)
        {
            int number;
            return int.TryParse(value, out number) ? number : 0;
        }
    }
}
