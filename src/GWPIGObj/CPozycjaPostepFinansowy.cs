using System;
using System.Globalization;

namespace GWPIGObj
{
    /// <summary> Wiersz postępu finansowego: zadanie (jego nazwa w NUMER_DOKUMENTU) albo dokument
    /// </summary>
    public class CPozycjaPostepFinansowy
    {
        public bool FLAGA_ZADANIE { get; set; }
        /// <summary> Czy wiersz trafia do arkusza Excela (flaga ustawiana przez wywołującego)
        /// </summary>
        public bool FLAGA_EKSPORTUJ_DO_EXCELA { get; set; } = true;
        /// <summary> Numer kolejny dokumentu, nadawany przez PrzenumerujDokumenty
        /// </summary>
        public int LP { get; set; }

        public string NUMER_DOKUMENTU { get; set; } = "";
        public string NUMER_INNY { get; set; } = "";
        public string NAZWA_TOWARU { get; set; } = "";
        public decimal KWOTA_BRUTTO { get; set; }
        public decimal KWOTA_NETTO { get; set; }
        public decimal KWOTA_KWAL { get; set; }
        public decimal KWOTA_VAT { get; set; }
        public DateTime? DOKUMENT_DATA_WYSTAWIENIA { get; set; }
        /// <summary> Data zapłaty jako tekst, "" gdy jej nie ma
        /// </summary>
        public string DATA_ZAPLATY_TEKST_2_XLS { get; set; } = "";

        /// <summary> Data wystawienia jako tekst RRRR-MM-DD
        /// </summary>
        public string DOKUMENT_DATA_WYSTAWIENIA_2_XML
        {
            get { return DOKUMENT_DATA_WYSTAWIENIA.HasValue ? DOKUMENT_DATA_WYSTAWIENIA.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : ""; }
        }

        /// <summary> Czy wiersz eksportować do Excela
        /// </summary>
        public bool EksportujDoExcela()
        {
            return FLAGA_EKSPORTUJ_DO_EXCELA;
        }
    }
}
