using System;
using System.Globalization;

namespace GWOPConversion
{
    public static class CConvert
    {
        /// <summary> Zamienia tekst na datę: 'RRRR.MM.DD', 'RRRR-MM-DD' albo tekst daty w bieżącej kulturze; inny tekst - wyjątek
        /// </summary>
        public static DateTime StringToDate(string tekst)
        {
            DateTime data;
            if (DateTime.TryParseExact(tekst, new[] { "yyyy.MM.dd", "yyyy-MM-dd" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out data))
                return data;
            return DateTime.Parse(tekst, CultureInfo.CurrentCulture);
        }
    }
}
