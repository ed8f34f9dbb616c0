using System;
using System.Globalization;
using System.Threading;

namespace GWOP2Excel
{
    /// <summary> Na czas użycia przełącza kulturę wątku na en-US (otwarcie dokumentu w Excelu o innym języku), Dispose przywraca poprzednią
    /// </summary>
    public class ExcelUILanguageHelper : IDisposable
    {
        private readonly CultureInfo poprzedniaKultura = Thread.CurrentThread.CurrentCulture;

        public ExcelUILanguageHelper()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = poprzedniaKultura;
        }
    }
}
