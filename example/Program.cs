/*
 * Builds a sample application with two task headers and one indirect-cost header, adds one
 * document under the first task and one under the indirect costs, exports the list to an .xls file
 * in the temp folder and reads it back into a fresh application with the same headers. The import
 * runs on a BackgroundWorker, and the main thread blocks until the completed handler stores the
 * ImportExcelValidator result. It then prints headers, document rows, cell errors and any
 * unexpected error.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using GWOP2Excel;
using GWOPObj;
using OMDictionaries;

namespace Example
{
    /// <summary> Eksport zestawienia dokumentów POKL do Excela i import z powrotem na BackgroundWorkerze
    /// </summary>
    class Program
    {
        /// <summary>
        /// Main calls this for both the exported application and the import target, so both start
        /// with the same three headers in the same order.
        /// </summary>
        static CWniosek NowyWniosek()
        {
            CWniosek wniosek = new CWniosek();
            wniosek.ZestawienieDokumentow.Add(new CZestawienieDokumentowPozycja { FLAGA_ZADANIE = true, ZADANIE_TEKST = "Zadanie 1. Szkolenia" });
            wniosek.ZestawienieDokumentow.Add(new CZestawienieDokumentowPozycja { FLAGA_ZADANIE = true, ZADANIE_TEKST = "Zadanie 2. Doradztwo" });
            wniosek.ZestawienieDokumentow.Add(new CZestawienieDokumentowPozycja { FLAGA_KOSZTY_POSREDNIE_NAGLOWEK = true, ZADANIE_TEKST = "Koszty pośrednie" });
            return wniosek;
        }

        static void Main()
        {
            CWniosek wniosek = NowyWniosek();
            CZestawienieDokumentowPozycja dokument = wniosek.DodajDokumentDoZestawienia(wniosek.ZestawienieDokumentow[0]);
            dokument.NUMER_DOKUMENTU = "FV 1/2024";
            dokument.NUMER_INNY = "K/1";
            dokument.NAZWA_TOWARU = "Sala szkoleniowa";
            dokument.DOKUMENT_DATA_WYSTAWIENIA = new DateTime(2024, 3, 15);
            // The payment date is kept as text, while the issue date is a nullable DateTime.
            dokument.DATA_ZAPLATY_TEKST_2_XLS = "2024-03-20";
            dokument.KWOTA_BRUTTO = 1230m;
            dokument.KWOTA_NETTO = 1000m;
            dokument.KWOTA_KWAL = 1230m;
            dokument.KWOTA_VAT = 230m;
            dokument.ZRODLA_FINANSOWANIA = "EFS";
            // Index 3 is the indirect-cost header only because the insertion above shifted the
            // list to task 1, document, task 2, indirect costs.
            dokument = wniosek.DodajDokumentDoKosztowPosrednich(wniosek.ZestawienieDokumentow[3]);
            dokument.NUMER_DOKUMENTU = "FV 7/2024";
            dokument.NUMER_INNY = "K/2";
            dokument.NAZWA_TOWARU = "Księgowość";
            // Only gross amount and cross-financing are set here, so the other amounts stay 0 and
            // the issue date stays null.
            dokument.CROSS_FINANCING = true;
            dokument.KWOTA_BRUTTO = 500.5m;

            string plik = Path.Combine(Path.GetTempPath(), "zestawienie.xls");
            Helper.EksportZestawieniaDokumentow(plik, wniosek);
            Console.WriteLine("Wyeksportowano: " + plik);

            CWniosek zaimportowany = NowyWniosek();
            CSlownik zrodla = new CSlownik { { "EFS", "Europejski Fundusz Społeczny" } };
            BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            worker.DoWork += new Helper().LoadFileAsync;
            ImportExcelValidator wynik = null;
            ManualResetEvent koniec = new ManualResetEvent(false);
            // With no synchronization context in a console app, this handler runs on a pool
            // thread, so WaitOne on the main thread does not block it.
            worker.RunWorkerCompleted += (s, e) => { wynik = (ImportExcelValidator)e.Result; koniec.Set(); };
            // DoWork receives a single argument, so the file path, target application and
            // dictionary travel together in one object array.
            worker.RunWorkerAsync(new object[] { plik, zaimportowany, zrodla });
            koniec.WaitOne();

            Console.WriteLine("Zaimportowano pozycji: " + wynik.ZaimportowanePozycje);
            foreach (CZestawienieDokumentowPozycja pozycja in zaimportowany.ZestawienieDokumentow)
            {
                // Header rows print only their text; document rows show the issue date as
                // yyyy-MM-dd, or empty when null, and cross-financing as T or N.
                if (pozycja.FLAGA_ZADANIE || pozycja.FLAGA_KOSZTY_POSREDNIE_NAGLOWEK)
                    Console.WriteLine(pozycja.ZADANIE_TEKST);
                else
                    Console.WriteLine("  {0} | {1} | {2} | {3} | {4} | {5} | {6}", pozycja.NUMER_DOKUMENTU, pozycja.NUMER_INNY, pozycja.DOKUMENT_DATA_WYSTAWIENIA_2_XML,
                                      pozycja.NAZWA_TOWARU, pozycja.CROSS_FINANCING_2_XLS, pozycja.KWOTA_BRUTTO, pozycja.ZRODLA_FINANSOWANIA);
            }
            // Only errors are printed; entries in warningList are not shown.
            foreach (ImportExcelValidator.ImportExcelError blad in wynik.errorList)
                Console.WriteLine("Błąd: wiersz {0}, kolumna {1}: {2}", blad.Row, blad.Column, blad.Message);
            if (wynik.UnexpectedError)
                Console.WriteLine("Nieoczekiwany błąd: " + wynik.ErrorMessage);
        }
    }
}
