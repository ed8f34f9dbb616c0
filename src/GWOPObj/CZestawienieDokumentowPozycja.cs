using System;
using System.Globalization;

namespace GWOPObj
{
    /// <summary> Wiersz zestawienia dokumentów: nagłówek zadania lub kosztów pośrednich albo dokument
    /// </summary>
    public class CZestawienieDokumentowPozycja
    {
        public bool FLAGA_ZADANIE { get; set; }
        public bool FLAGA_KOSZTY_POSREDNIE_NAGLOWEK { get; set; }
        public bool FLAGA_ZADANIA_ZLECONE_PODSUMOWANIE { get; set; }
        /// <summary> Czy wiersz trafia do arkusza Excela (flaga ustawiana przez wywołującego)
        /// </summary>
        public bool FLAGA_EKSPORTUJ_DO_EXCELA { get; set; } = true;
        /// <summary> Tekst nagłówka, eksportowany w kolumnie A
        /// </summary>
        public string ZADANIE_TEKST { get; set; } = "";

        public string NUMER_DOKUMENTU { get; set; } = "";
        public string NUMER_INNY { get; set; } = "";
        public string NAZWA_TOWARU { get; set; } = "";
        public string ZRODLA_FINANSOWANIA { get; set; } = "";
        public decimal KWOTA_BRUTTO { get; set; }
        public decimal KWOTA_NETTO { get; set; }
        public decimal KWOTA_KWAL { get; set; }
        public decimal KWOTA_VAT { get; set; }
        public DateTime? DOKUMENT_DATA_WYSTAWIENIA { get; set; }
        public string DATA_ZAPLATY_TEKST_2_XLS { get; set; } = "";
        public bool CROSS_FINANCING { get; set; }
        public bool ZADANIA_ZLECONE { get; set; }

        /// <summary> Data wystawienia jako tekst RRRR-MM-DD
        /// </summary>
        public string DOKUMENT_DATA_WYSTAWIENIA_2_XML
        {
            get { return DOKUMENT_DATA_WYSTAWIENIA.HasValue ? DOKUMENT_DATA_WYSTAWIENIA.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : ""; }
        }

        /// <summary> Cross-financing jako T/N
        /// </summary>
        public string CROSS_FINANCING_2_XLS
        {
            get { return CROSS_FINANCING ? "T" : "N"; }
            set { CROSS_FINANCING = value.ToUpperInvariant() == "T"; }
        }

        /// <summary> Zadania zlecone jako T/N
        /// </summary>
        public string ZADANIA_ZLECONE_2_XLS
        {
            get { return ZADANIA_ZLECONE ? "T" : "N"; }
            set { ZADANIA_ZLECONE = value.ToUpperInvariant() == "T"; }
        }

        /// <summary> Czy wiersz eksportować do Excela
        /// </summary>
        public bool EksportujDoExcela()
        {
            return FLAGA_EKSPORTUJ_DO_EXCELA;
        }
    }
}
