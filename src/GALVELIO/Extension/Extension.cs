using System;

namespace GALVELIO.Extension
{
    /// <summary>
    /// Helpers for the string values kept in the configuration.
    /// </summary>
    public static class Extension
    {
        /// <summary>
        /// Reads a flag written with bool.ToString(); any other text throws FormatException.
        /// </summary>
        public static bool ToBool(string value)
        {
            return bool.Parse(value);
        }
    }
}
