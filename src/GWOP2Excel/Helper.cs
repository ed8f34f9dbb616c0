/*
 * Moves payment-request data between the request objects and Excel workbooks, in both directions.
 * Export methods start Excel through COM interop and switch the thread culture to en-US. They then
 * either build sheets from scratch or open a template located by NazwaSzablonu, and hand each item
 * to a row writer that advances a shared row index passed by ref. Finally they save the workbook,
 * quit Excel and restore the caller's culture. Import methods read the first sheet of an .xls file
 * through the Jet OLE DB provider into a DataTable and walk the rows, remembering the current task
 * heading so that each document row can be attached to it on the request. Problems are collected
 * in an ImportExcelValidator or, for the IG variant, shown in message boxes.
 */
using System;
using Microsoft.Office.Interop.Excel;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using System.Reflection;
using System.IO;
using System.Runtime.InteropServices;
using System.Linq;
using GWOPObj;
using OMDictionaries;
using GWOPConversion;
using System.Data.Linq;
using System.Data.OleDb;
using System.Data;

namespace GWOP2Excel
{
    /// <summary>
    /// Everything here is static except LoadFileAsync, which is an instance method so it can be
    /// attached as a BackgroundWorker DoWork handler.
    /// </summary>
    public class Helper
    {
        /// <summary>  Aplikuje na komórkach odpowiednie formatowanie dla tabel załącznika 2
        /// </summary>
        private static void ApplyHeaderStyle(Range range)
        {
            // ColorTranslator.ToOle turns the .NET colour into the BGR integer that Excel's Color
            // properties expect; the font colour below goes through the same conversion.
            range.Interior.Color = System.Drawing.ColorTranslator.ToOle(Color.FromArgb(0, 0, 255));
            range.Interior.Pattern = XlPattern.xlPatternSolid;
            range.HorizontalAlignment = XlHAlign.xlHAlignLeft;
            // A height of 150 points leaves room for the long captions, which WrapText breaks over
            // several lines within each column's width.
            range.RowHeight = 150;
            range.WrapText = true;
            range.Font.Color = System.Drawing.ColorTranslator.ToOle(Color.White);
            range.Font.Italic = true;
            range.Font.Size = 10;
            range.Font.Bold = true;
        }
        /// <summary>
        /// Column numbers, 1-based as Excel's Cells indexer expects, for the TAB 1A sheet built by
        /// EksportZalacznik2: the period in column 1, then four groups of three columns in K, M, O
        /// order.
        /// </summary>
        private static int ZAL_1A_KOLUMNA_OKRES = 1;
        private static int ZAL_1A_KOLUMNA_ROZP_K = 2;
        private static int ZAL_1A_KOLUMNA_ROZP_M = 3;
        private static int ZAL_1A_KOLUMNA_ROZP_O = 4;

        private static int ZAL_1A_KOLUMNA_ZAK_K = 5;
        private static int ZAL_1A_KOLUMNA_ZAK_M = 6;
        private static int ZAL_1A_KOLUMNA_ZAK_O = 7;

        private static int ZAL_1A_KOLUMNA_PRZER_K = 8;
        private static int ZAL_1A_KOLUMNA_PRZER_M = 9;
        private static int ZAL_1A_KOLUMNA_PRZER_O = 10;

        private static int ZAL_1A_KOLUMNA_KONT_K = 11;
        private static int ZAL_1A_KOLUMNA_KONT_M = 12;
        private static int ZAL_1A_KOLUMNA_KONT_O = 13;

        /// <summary>
        /// Column numbers for the TAB 1B sheet: the TAB 1A layout with two more groups of three,
        /// POW1 and POW2, inserted after ROZP. This pushes ZAK, PRZER and KONT six columns right;
        /// ZAK_K, for example, moves from 5 to 11.
        /// </summary>
        private static int ZAL_1B_KOLUMNA_OKRES = 1;
        private static int ZAL_1B_KOLUMNA_ROZP_K = 2;
        private static int ZAL_1B_KOLUMNA_ROZP_M = 3;
        private static int ZAL_1B_KOLUMNA_ROZP_O = 4;

        private static int ZAL_1B_KOLUMNA_POW1_K = 5;
        private static int ZAL_1B_KOLUMNA_POW1_M = 6;
        private static int ZAL_1B_KOLUMNA_POW1_O = 7;

        private static int ZAL_1B_KOLUMNA_POW2_K = 8;
        private static int ZAL_1B_KOLUMNA_POW2_M = 9;
        private static int ZAL_1B_KOLUMNA_POW2_O = 10;

        private static int ZAL_1B_KOLUMNA_ZAK_K = 11;
        private static int ZAL_1B_KOLUMNA_ZAK_M = 12;
        private static int ZAL_1B_KOLUMNA_ZAK_O = 13;

        private static int ZAL_1B_KOLUMNA_PRZER_K = 14;
        private static int ZAL_1B_KOLUMNA_PRZER_M = 15;
        private static int ZAL_1B_KOLUMNA_PRZER_O = 16;

        private static int ZAL_1B_KOLUMNA_KONT_K = 17;
        private static int ZAL_1B_KOLUMNA_KONT_M = 18;
        private static int ZAL_1B_KOLUMNA_KONT_O = 19;

        /// <summary> Eksportuje załącznik 2 do excela. Tabelki wpisywane ręcznie.
        /// </summary>
        /// <param name="fileName">Nazwa pliku</param>
        /// <param name="cWniosek">Wniosek o płatność</param>
        public static void EksportZalacznik2(string fileName, CWniosek cWniosek)
        {
            // The caller's culture is captured before anything else so that every exit path below
            // can put it back.
            CultureInfo ci = Thread.CurrentThread.CurrentCulture;
            Microsoft.Office.Interop.Excel.Application excelApp = null;
            try
            {
                // Ustawienie języka i inicjalizecja obektu Excell
                excelApp = new Microsoft.Office.Interop.Excel.Application();
                // Excel is driven under en-US, so text produced by ToString for the cells follows
                // that culture; the catch block and the last line of the method restore ci.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                // Dodanie pliku Excel
                Workbook excelWorkBook = excelApp.Workbooks.Add(System.Type.Missing);
                // Worksheets.Add with every argument missing inserts the new sheet before the
                // active sheet and makes it active. TAB 1A, added second, therefore ends up in
                // front of TAB 1B.
                Worksheet excelWorkSheet = (Worksheet)excelWorkBook.Worksheets.Add(System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                excelWorkSheet.Name = "TAB 1B";
                int wierszStart = 1;
                // A call with a null item while the row is 1 writes only the caption row; the
                // writer then bumps wierszStart to 2, so the first item lands on row 2.
                ExportPozycjaZal2Tab1BExcel(ref wierszStart, null, ref excelWorkSheet, ref excelApp);
                foreach (CZal2_1bPozycja pozycja in cWniosek.Pozycje_Zal2_1b)
                {
                    ExportPozycjaZal2Tab1BExcel(ref wierszStart, pozycja, ref excelWorkSheet, ref excelApp);
                }
                // The same variables are reused for the second sheet. wierszStart must be reset to
                // 1 first, because the writer chooses between captions and data only by checking
                // for row 1.
                excelWorkSheet = (Worksheet)excelWorkBook.Worksheets.Add(System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                excelWorkSheet.Name = "TAB 1A";
                wierszStart = 1;
                ExportPozycjaZal2Tab1AExcel(ref wierszStart, null, ref excelWorkSheet, ref excelApp);
                foreach (CZal2_1aPozycja pozycja in cWniosek.Pozycje_Zal2_1a)
                {
                    ExportPozycjaZal2Tab1AExcel(ref wierszStart, pozycja, ref excelWorkSheet, ref excelApp);
                }
                // Close with SaveChanges true writes the new workbook to fileName; Excel is never
                // made visible during the export.
                excelWorkBook.Close(true, fileName, System.Type.Missing);
            }
            catch (Exception ex)
            {
                // On failure the culture is restored here, and the error reaches the caller as a
                // plain Exception that carries only the original message.
                Thread.CurrentThread.CurrentCulture = ci;
                throw new Exception(ex.Message);
            }
            finally
            {
                // Quit runs on both the success and the failure path, so the Excel instance
                // started here does not outlive the method.
                if (excelApp != null)
                    excelApp.Quit();
            }
            // Reached only on success; on the failure path the catch block has already handled the
            // culture before rethrowing.
            Thread.CurrentThread.CurrentCulture = ci;
        }

        /// <summary> Wyciąga dane z pozycji załącznika 2 1a i wstawia je do odpowiednich komórek excela
        /// </summary>
        /// <param name="wiersz">Indeks aktualnego wiersza dla excela</param>
        /// <param name="pozycja">Pozycja załącznika 2 1a</param>
        /// <param name="excelWorkSheet">Arkusz dokumentu excel</param>
        /// <param name="excelApp">Obiekt aplikacji excel</param>
        private static void ExportPozycjaZal2Tab1AExcel(ref int wiersz, CZal2_1aPozycja pozycja,
                    ref Worksheet excelWorkSheet, ref Microsoft.Office.Interop.Excel.Application excelApp)
        {
            // Row 1 receives captions only and ignores pozycja, which may then be null. Every
            // other row dereferences pozycja and its PARENT.
            if (wiersz == 1)// taki sam wiersz nagłówkowy będzie w każdej komórce
            {
                // Rows[wiersz, Missing] selects the entire sheet row, so the header style reaches
                // beyond the 13 columns that receive captions.
                Range excelRange = (Range)excelWorkSheet.Rows[wiersz, System.Type.Missing];
                ApplyHeaderStyle(excelRange);
                excelWorkSheet.Cells[wiersz, ZAL_1A_KOLUMNA_OKRES] = "Okres";
                excelWorkSheet.Cells[wiersz, ZAL_1A_KOLUMNA_ROZP_K] = "Liczba osób które rozpoczęły udział w projekcie - K";
                excelWorkSheet.Cells[wiersz, ZAL_1A_KOLUMNA_ROZP_M] = "Liczba osób które rozpoczęły udział w projekcie - M";
                excelWorkSheet.Cells[wiersz, ZAL_1A_KOLUMNA_ROZP_O] = "Liczba osób które rozpoczęły udział w projekcie - Ogółem";

                excelWorkSheet.Cells[wiersz, ZAL_1A_KOLUMNA_ZAK_K] = "Liczba osób które zakończyły udział w projekcie - K";
                excelWorkSheet.Cells[wiersz, ZAL_1A_KOLUMNA_ZAK_M] = "Liczba osób które zakończyły udział w projekcie - M";
                excelWorkSheet.Cells[wiersz, ZAL_1A_KOLUMNA_ZAK_O] = "Liczba osób które zakończyły udział w projekcie - Ogółem";

                excelWorkSheet.Cells[wiersz, ZAL_1A_KOLUMNA_PRZER_K] = "Liczba osób które przerwały udział w projekcie - K";
                excelWorkSheet.Cells[wiersz, ZAL_1A_KOLUMNA_PRZER_M] = "Liczba osób które przerwały udział w projekcie - M";
                excelWorkSheet.Cells[wiersz, ZAL_1A_KOLUMNA_PRZER_O] = "Liczba osób które przerwały udział w projekcie - Ogółem";

                excelWorkSheet.Cells[wiersz, ZAL_1A_KOLUMNA_KONT_K] = "Liczba osób które kontynuują udział w projekcie na koniec okresu rozliczeniowego - K";
                excelWorkSheet.Cells[wiersz, ZAL_1A_KOLUMNA_KONT_M] = "Liczba osób które kontynuują udział w projekcie na koniec okresu rozliczeniowego - M";
                excelWorkSheet.Cells[wiersz, ZAL_1A_KOLUMNA_KONT_O] = "Liczba osób które kontynuują udział w projekcie na koniec okresu rozliczeniowego - Ogółem";
            }
            else
            {
                // Each value goes in as the text returned by ToString, produced under the en-US
                // culture that EksportZalacznik2 set.
                excelWorkSheet.Cells[wiersz, ZAL_1A_KOLUMNA_OKRES] = pozycja.Okres.ToString();
                excelWorkSheet.Cells[wiersz, ZAL_1A_KOLUMNA_ROZP_K] = pozycja.Rozpoczely_K.ToString();
                excelWorkSheet.Cells[wiersz, ZAL_1A_KOLUMNA_ROZP_M] = pozycja.Rozpoczely_M.ToString();
                excelWorkSheet.Cells[wiersz, ZAL_1A_KOLUMNA_ROZP_O] = pozycja.Rozpoczely_O.ToString();

                excelWorkSheet.Cells[wiersz, ZAL_1A_KOLUMNA_ZAK_K] = pozycja.Zakonczyly_K.ToString();
                excelWorkSheet.Cells[wiersz, ZAL_1A_KOLUMNA_ZAK_M] = pozycja.Zakonczyly_M.ToString();
                excelWorkSheet.Cells[wiersz, ZAL_1A_KOLUMNA_ZAK_O] = pozycja.Zakonczyly_O.ToString();

                excelWorkSheet.Cells[wiersz, ZAL_1A_KOLUMNA_PRZER_K] = pozycja.Przerwaly_K.ToString();
                excelWorkSheet.Cells[wiersz, ZAL_1A_KOLUMNA_PRZER_M] = pozycja.Przerwaly_M.ToString();
                excelWorkSheet.Cells[wiersz, ZAL_1A_KOLUMNA_PRZER_O] = pozycja.Przerwaly_O.ToString();

                // The continuing counts are request-level totals read from PARENT, so they are
                // written once, on sheet row 3, which is the second data row. With fewer than two
                // 1a items this block never runs and the KONT columns stay empty.
                if (wiersz == 3)// Kontynuuja są pod spodem zapisywane informacje do licznika
                {
                    excelWorkSheet.Cells[wiersz, ZAL_1A_KOLUMNA_KONT_K] = pozycja.PARENT.Zal2_1a_Kontynuuja_K.ToString();
                    excelWorkSheet.Cells[wiersz, ZAL_1A_KOLUMNA_KONT_M] = pozycja.PARENT.Zal2_1a_Kontynuuja_M.ToString();
                    excelWorkSheet.Cells[wiersz, ZAL_1A_KOLUMNA_KONT_O] = pozycja.PARENT.Zal2_1a_Kontynuuja_O.ToString();

                    // For each of the three KONT columns, sheet rows 2 and 3 are joined into one
                    // merged cell, so that the single total spans the first two period rows.
                    Range r = excelWorkSheet.get_Range(excelWorkSheet.Cells[3, ZAL_1A_KOLUMNA_KONT_K], excelWorkSheet.Cells[2, ZAL_1A_KOLUMNA_KONT_K]);
                    r.Merge(false);
                    r = excelWorkSheet.get_Range(excelWorkSheet.Cells[3, ZAL_1A_KOLUMNA_KONT_M], excelWorkSheet.Cells[2, ZAL_1A_KOLUMNA_KONT_M]);
                    r.Merge(false);
                    r = excelWorkSheet.get_Range(excelWorkSheet.Cells[3, ZAL_1A_KOLUMNA_KONT_O], excelWorkSheet.Cells[2, ZAL_1A_KOLUMNA_KONT_O]);
                    r.Merge(false);
                }
            }
            // The row index advances on every call, caption row included; this is how the caller's
            // loop walks down the sheet.
            wiersz++;
        }
        /// <summary>  Eksportuje pozycję załącznika 2 1b do excela. (kolejny wiersz)
        /// </summary>
        /// <param name="wiersz">Indeks aktualnego wiersza dla excela</param>
        /// <param name="pozycja">Pozycja załącznika 2 1b</param>
        /// <param name="excelWorkSheet">Arkusz dokumentu excel</param>
        /// <param name="excelApp">Obiekt aplikacji excel</param>
        private static void ExportPozycjaZal2Tab1BExcel(ref int wiersz, CZal2_1bPozycja pozycja,
            ref Worksheet excelWorkSheet, ref Microsoft.Office.Interop.Excel.Application excelApp)
        {
            // Same caption-or-data switch as the 1A writer: on row 1 pozycja may be null, and on
            // any other row it must be non-null and have a PARENT.
            if (wiersz == 1)
            {
                Range excelRange = (Range)excelWorkSheet.Rows[wiersz, System.Type.Missing];
                ApplyHeaderStyle(excelRange);
                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_OKRES] = "Okres";
                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_ROZP_K] = "Liczba osób które rozpoczęły udział w projekcie - K";
                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_ROZP_M] = "Liczba osób które rozpoczęły udział w projekcie - M";
                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_ROZP_O] = "Liczba osób które rozpoczęły udział w projekcie - Ogółem";

                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_POW1_K] = "Liczba osób które powróciły do projektu po zakończonym udziale w projekcie - K";
                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_POW1_M] = "Liczba osób które powróciły do projektu po zakończonym udziale w projekcie - M";
                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_POW1_O] = "Liczba osób które powróciły do projektu po zakończonym udziale w projekcie - Ogółem";

                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_POW2_K] = "Liczba osób które powróciły do projektu po przerwanym udziale w projekcie - K";
                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_POW2_M] = "Liczba osób które powróciły do projektu po przerwanym udziale w projekcie - M";
                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_POW2_O] = "Liczba osób które powróciły do projektu po przerwanym udziale w projekcie - Ogółem";

                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_ZAK_K] = "Liczba osób które zakończyły udział w projekcie - K";
                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_ZAK_M] = "Liczba osób które zakończyły udział w projekcie - M";
                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_ZAK_O] = "Liczba osób które zakończyły udział w projekcie - Ogółem";

                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_PRZER_K] = "Liczba osób które przerwały udział w projekcie - K";
                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_PRZER_M] = "Liczba osób które przerwały udział w projekcie - M";
                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_PRZER_O] = "Liczba osób które przerwały udział w projekcie - Ogółem";

                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_KONT_K] = "Liczba osób które kontynuują udział w projekcie na koniec okresu rozliczeniowego - K";
                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_KONT_M] = "Liczba osób które kontynuują udział w projekcie na koniec okresu rozliczeniowego - M";
                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_KONT_O] = "Liczba osób które kontynuują udział w projekcie na koniec okresu rozliczeniowego - Ogółem";
            }
            else
            {
                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_OKRES] = pozycja.Okres.ToString();
                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_ROZP_K] = pozycja.Rozpoczely_K.ToString();
                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_ROZP_M] = pozycja.Rozpoczely_M.ToString();
                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_ROZP_O] = pozycja.Rozpoczely_O.ToString();

                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_POW1_K] = pozycja.Powrocily_PoZakonczeniu_K.ToString();
                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_POW1_M] = pozycja.Powrocily_PoZakonczeniu_M.ToString();
                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_POW1_O] = pozycja.Powrocily_PoZakonczeniu_O.ToString();

                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_POW2_K] = pozycja.Powrocily_PoPrzerwaniu_K.ToString();
                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_POW2_M] = pozycja.Powrocily_PoPrzerwaniu_M.ToString();
                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_POW2_O] = pozycja.Powrocily_PoPrzerwaniu_O.ToString();

                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_ZAK_K] = pozycja.Zakonczyly_K.ToString();
                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_ZAK_M] = pozycja.Zakonczyly_M.ToString();
                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_ZAK_O] = pozycja.Zakonczyly_O.ToString();

                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_PRZER_K] = pozycja.Przerwaly_K.ToString();
                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_PRZER_M] = pozycja.Przerwaly_M.ToString();
                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_PRZER_O] = pozycja.Przerwaly_O.ToString();


                // Unlike the 1A writer, this one repeats the request-level continuing totals from
                // PARENT on every data row instead of writing them once and merging.
                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_KONT_K] = pozycja.PARENT.Zal2_1b_Kontynuuja_K.ToString();
                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_KONT_M] = pozycja.PARENT.Zal2_1b_Kontynuuja_M.ToString();
                excelWorkSheet.Cells[wiersz, ZAL_1B_KOLUMNA_KONT_O] = pozycja.PARENT.Zal2_1b_Kontynuuja_O.ToString();

            }
            // Advances the shared row index so the caller's next item goes on the following sheet
            // row.
            wiersz++;
        }

        /// <summary> Wkleja dane do komórki z prawym wyrównaniem
        /// </summary>
        /// <param name="excelWorkSheet">Arkuszu excela</param>
        /// <param name="rowIndex">Indeks wiersza</param>
        /// <param name="colIndex">Indeks kolumny</param>
        /// <param name="value">Wartość</param>
        private static void FillCellData(ref Worksheet excelWorkSheet, int rowIndex, int colIndex, string value)
        {
            // Right alignment is the default, used for numeric cells; text labels call the
            // five-argument form with false instead.
            FillCellData(ref excelWorkSheet, rowIndex, colIndex, value, true);
        }

        /// <summary> Wkleja dane do komórki, opcjonalnie z prawym wyrównaniem
        /// </summary>
        /// <param name="excelWorkSheet">Arkuszu excela</param>
        /// <param name="rowIndex">Indeks wiersza</param>
        /// <param name="colIndex">Indeks kolumny</param>
        /// <param name="value">Wartość</param>
        /// <param name="withRightAligmnet">Czy wyrównać do prawej</param>
        private static void FillCellData(ref Worksheet excelWorkSheet, int rowIndex, int colIndex, string value, bool withRightAligmnet)
        {
            // Alignment is set on the target cell before the value goes in. With false the cell
            // keeps whatever alignment the template already gives it.
            if (withRightAligmnet)
                ((Range)excelWorkSheet.Cells[rowIndex, colIndex]).HorizontalAlignment = XlHAlign.xlHAlignRight;

            excelWorkSheet.Cells[rowIndex, colIndex] = value;
        }

        /// <summary> Wkleja wielowierszowe dane do komórki i dopasowuje wysokość wiersza
        /// </summary>
        /// <param name="excelWorkSheet">Arkuszu excela</param>
        /// <param name="rowIndex">Indeks wiersza</param>
        /// <param name="colIndex">Indeks kolumny</param>
        /// <param name="value">Wartość</param>
        private static void FillCellData_MultilineWithAutoHeight(Worksheet excelWorkSheet, int rowIndex, int colIndex, string value)
        {
            // Excel breaks lines inside a cell on a bare line feed, so each Windows CR LF pair is
            // reduced to LF before the value is written.
            excelWorkSheet.Cells[rowIndex, colIndex] = value.Replace("\r\n", "\n");
            // Lines are counted on the original text split by CR LF only, so a value that uses
            // bare LF separators counts as one line. For a, CR LF, b, CR LF, c the split gives
            // three parts and a row height of 3 × 12.75 = 38.25 points. A single line leaves the
            // template's height alone, and a null value makes Replace throw, which aborts the
            // calling export.
            int noOfLines = value.Split(new string[] { "\r\n" }, StringSplitOptions.None).Length;
            if (noOfLines > 1)
                ((Range)excelWorkSheet.Cells[rowIndex, colIndex]).RowHeight = 12.75 * noOfLines;
        }


        /// <summary> Eksportuje wszystkie tabele Zał.2 jednocześne używając szablonu. Szablon umieszczony w folderze Template
        /// </summary>
        public static void EksportZalacznik2ToTemplate(string fileName, CWniosek cWniosek)
        {
           // Fills every Zał.2 table in a workbook based on the template. Each sheet has a fixed
           // start row for its items and a fixed cell for its comment, so the row and column
           // numbers below must match the template layout.
           CultureInfo ci = Thread.CurrentThread.CurrentCulture;
            Microsoft.Office.Interop.Excel.Application excelApp = null;
            try
            {
                // Ustawienie języka i inicjalizecja obektu Excell
                excelApp = new Microsoft.Office.Interop.Excel.Application();
                // Same en-US switch as the other exports; both catch blocks and the final line
                // restore ci.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                // Dodanie pliku Excel
                Workbook excelWorkBook = excelApp.Workbooks.Open(NazwaSzablonu("Zalcznik2Template.xlt"), System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                                                    System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                                                    System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                                                    System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                
                // Opening an .xlt file this way yields a new workbook based on the template, which
                // SaveAs writes out at the end. Sheets are addressed by position, so reordering
                // the template's sheets changes which table receives which data.
                Worksheet excelWorkSheet = (Worksheet)excelWorkBook.Worksheets[1];
                // Table 1a items start on sheet row 11; each writer call fills one row and
                // advances wierszStart.
                int wierszStart = 11;

                foreach (CZal2_1aPozycja pozycja in cWniosek.Pozycje_Zal2_1a)
                {
                    ExportPozycjaZal2TemplateTab1AExcel(ref wierszStart, pozycja, ref excelWorkSheet, ref excelApp);
                }
                // The 1a comment sits in a fixed cell, row 13 column B, however many item rows
                // were written above it.
                FillCellData_MultilineWithAutoHeight(excelWorkSheet, 13, 2, cWniosek.Zal2_1a_Komentarz);

                // Sheet 2 holds table 1b, with items from row 21 and the comment at row 23, column
                // B.
                excelWorkSheet = (Worksheet)excelWorkBook.Worksheets[2];
                wierszStart = 21;
                foreach (CZal2_1bPozycja pozycja in cWniosek.Pozycje_Zal2_1b)
                {
                    ExportPozycjaZal2TemplateTab1BExcel(ref wierszStart, pozycja, ref excelWorkSheet, ref excelApp);
                }
                FillCellData_MultilineWithAutoHeight(excelWorkSheet, 23, 2, cWniosek.Zal2_1b_Komentarz);

                // Sheet 3 holds table 2, with items from row 15 and its comment fixed at row 33,
                // column C.
                excelWorkSheet = (Worksheet)excelWorkBook.Worksheets[3];
                wierszStart = 15;
                foreach (CZal2_2Pozycja pozycja in cWniosek.Pozycje_Zal2_2)
                {
                    ExportPozycjaZal2TemplateTab2Excel(ref wierszStart, pozycja, ref excelWorkSheet, ref excelApp);
                }
                FillCellData_MultilineWithAutoHeight(excelWorkSheet, 33, 3, cWniosek.Zal2_2_Komentarz);

                // Sheet 4 holds table 3, with items from row 15 and the comment at row 18, column
                // C.
                excelWorkSheet = (Worksheet)excelWorkBook.Worksheets[4];
                wierszStart = 15;
                foreach (CZal2_3Pozycja pozycja in cWniosek.Pozycje_Zal2_3)
                {
                    ExportPozycjaZal2TemplateTab3Excel(ref wierszStart, pozycja, ref excelWorkSheet, ref excelApp);
                }
                FillCellData_MultilineWithAutoHeight(excelWorkSheet, 18, 3, cWniosek.Zal2_3_Komentarz);

                // Sheet 5 holds table 4, with items from row 14 and the comment at row 18, column
                // C.
                excelWorkSheet = (Worksheet)excelWorkBook.Worksheets[5];
                wierszStart = 14;
                foreach (CZal2_4Pozycja pozycja in cWniosek.Pozycje_Zal2_4)
                {
                    ExportPozycjaZal2TemplateTab4Excel(ref wierszStart, pozycja, ref excelWorkSheet, ref excelApp);
                }
                FillCellData_MultilineWithAutoHeight(excelWorkSheet, 18, 3, cWniosek.Zal2_4_Komentarz);

                // Sheet 6 holds table 5, with items from row 12 and the comment at row 17, column
                // C.
                excelWorkSheet = (Worksheet)excelWorkBook.Worksheets[6];
                wierszStart = 12;
                foreach (CZal2_5Pozycja pozycja in cWniosek.Pozycje_Zal2_5)
                {
                    ExportPozycjaZal2TemplateTab5Excel(ref wierszStart, pozycja, ref excelWorkSheet, ref excelApp);
                }
                FillCellData_MultilineWithAutoHeight(excelWorkSheet, 17, 3, cWniosek.Zal2_5_Komentarz);


                // Sheet 8 holds table 6 and sheet 7 is filled afterwards; the sheet position, not
                // the order of filling, decides where each table goes.
                excelWorkSheet = (Worksheet)excelWorkBook.Worksheets[8];
                wierszStart = 17;
               
                // Only items sharing the priority and action of the first visible item receive
                // values. Reading element 0 requires the visible list to be non-empty; otherwise
                // the index throws and the export ends through the catch blocks.
                int lastPriorytet = cWniosek.Pozycje_Zal2_6_TylkoWidoczne[0].Priorytet;
                int lastDzial = cWniosek.Pozycje_Zal2_6_TylkoWidoczne[0].Dzialanie;
                // These track the last priority and action met in the full list. Starting them at
                // -1 makes the first item open a new group whenever its priority is not -1.
                int lastPriorytetAdd = -1;
                int lastDzialanieAdd = -1;
                bool drawPriorytetAdd = false;
                // The row counter follows the template layout for the whole list, including items
                // whose values are not written. A new priority takes one heading row, a new action
                // or any action under a new priority takes another, and each item takes its own
                // row.
                foreach (CZal2_6Pozycja pozycja in cWniosek.Pozycje_Zal2_6)
                {
                    
                    drawPriorytetAdd = false;
                    if (lastPriorytetAdd != pozycja.Priorytet)
                    {
                            lastDzialanieAdd = pozycja.Dzialanie;
                            lastPriorytetAdd = pozycja.Priorytet;
                            drawPriorytetAdd = true;
                            wierszStart++; // priorytet
                    }
                    if (lastDzialanieAdd != pozycja.Dzialanie || drawPriorytetAdd) // przy zmianie priorytetu, wyświetlamy nazwę także dlatego wstawiona jest także prosta druga linijka
                    {
                        lastDzialanieAdd = pozycja.Dzialanie;
                        wierszStart++;
                    }
                    // Trace from 17 with a first item of a new priority: the priority heading
                    // moves the row to 18, the action heading to 19, and the item row to 20. A
                    // second item of the same action then lands on 21.
                    wierszStart++;

                	// Items outside the first group, or with Wiersz equal to -1, still use up
                	// their rows above but leave the template cells untouched. The writer does not
                	// advance wierszStart, so row handling stays in this loop.
                	if (pozycja.Priorytet == lastPriorytet && pozycja.Dzialanie == lastDzial && pozycja.Wiersz != -1)
                	{
                        ExportPozycjaZal2TemplateTab6Excel(ref wierszStart, pozycja, ref excelWorkSheet, ref excelApp);
                	}
                }
                
                // Each extra item inserts a whole row at 225, pushing the template content below
                // it down by one.
                foreach (CZal2_6Pozycja pozycja in cWniosek.Pozycje_Zal2_6_Dodatkowe)
                {
                    excelWorkSheet.get_Range("A225", "J225").EntireRow.Insert(Microsoft.Office.Interop.Excel.XlInsertShiftDirection.xlShiftDown, System.Reflection.Missing.Value);
                }
                // usuwamy nakładające się wąski wiersz, na wiersze dodatkowe
                excelWorkSheet.get_Range("A224", "J224").EntireRow.Delete(Microsoft.Office.Interop.Excel.XlInsertShiftDirection.xlShiftDown);
                // Trace with two extra items: the inserts create rows 225 and 226 and push the old
                // row 225 to 227. Deleting row 224 shifts everything up by one, so the extra items
                // go on 224 and 225 and the comment lands on 226, the former row 225. With no
                // extra items the comment still lands on the former row 225, which is now 224.
                wierszStart = 224;
                // ExportPozycjaZal2TemplateTab6AddExcel does not move the row, so this loop
                // advances it after each item.
                foreach (CZal2_6Pozycja pozycja in cWniosek.Pozycje_Zal2_6_Dodatkowe)
                {
                    ExportPozycjaZal2TemplateTab6AddExcel(ref wierszStart, pozycja, ref excelWorkSheet, ref excelApp);
                    wierszStart++;
                }
                // wierszStart now points just below the last extra item, which is where the table
                // 6 comment belongs.
                FillCellData_MultilineWithAutoHeight(excelWorkSheet, wierszStart, 3, cWniosek.Zal2_6_Komentarz);    
                excelWorkSheet = (Worksheet)excelWorkBook.Worksheets[7];
                wierszStart = 14;
                // Table 7 uses only the first element of Pozycje_Zal2_7, written on row 14 from
                // column A; an empty list throws here.
                ExportPozycjaZal2TemplateTab7Excel(ref wierszStart, cWniosek.Pozycje_Zal2_7[0], ref excelWorkSheet, ref excelApp);
                FillCellData_MultilineWithAutoHeight(excelWorkSheet, 18, 3, cWniosek.Zal2_7_Komentarz);
                // SaveAs writes the filled workbook to fileName in the standard workbook format,
                // and Close then saves it again under the same name.
                excelWorkBook.SaveAs(fileName, XlFileFormat.xlWorkbookNormal, System.Type.Missing, System.Type.Missing, false, false, XlSaveAsAccessMode.xlNoChange, System.Type.Missing,
                                              System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Reflection.Missing.Value);  
                excelWorkBook.Close(true, fileName, System.Type.Missing);
            }
            catch (COMException ex)
            {
                // COM failures reach the caller as a new COMException built from the message
                // alone; any other exception goes through the next block and is rethrown
                // unchanged.
                Thread.CurrentThread.CurrentCulture = ci;
                throw new COMException(ex.Message);
            }
            catch (Exception)
            {
                Thread.CurrentThread.CurrentCulture = ci;
                throw;
            }
            finally
            {
                if (excelApp != null)
                    excelApp.Quit();
            }
            Thread.CurrentThread.CurrentCulture = ci;
        }


        /// <summary> Wyciąga dane z pozycji załącznika 2 1a i wstawia je do odpowiednich komórek excela
        /// </summary>
        /// <param name="wiersz">Indeks aktualnego wiersza dla excela</param>
        /// <param name="pozycja">Pozycja załącznika 2 1a</param>
        /// <param name="excelWorkSheet">Arkusz dokumentu excel</param>
        /// <param name="excelApp">Obiekt aplikacji excel</param>
        private static void ExportPozycjaZal2TemplateTab1AExcel(ref int wiersz, CZal2_1aPozycja pozycja,
                    ref Worksheet excelWorkSheet, ref Microsoft.Office.Interop.Excel.Application excelApp)
        {
            // Table 1a counts fill columns B through J, nine right-aligned cells in K, M, O order
            // for each group; i is bumped after every write.
            int i = 2;
                FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Rozpoczely_K.ToString());
                FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Rozpoczely_M.ToString());
                FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Rozpoczely_O.ToString());

                FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Zakonczyly_K.ToString());
                FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Zakonczyly_M.ToString());
                FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Zakonczyly_O.ToString());

                FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Przerwaly_K.ToString());
                FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Przerwaly_M.ToString());
                FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Przerwaly_O.ToString());

                // The continuing totals go only on template row 12, the second item row, in
                // columns K to M and keeping the template's alignment. Because the caller starts
                // at 11, this needs at least two 1a items to run.
                if (wiersz == 12)// Kontynuuja są pod spodem zapisywane informacje do licznika
                {
                    FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.PARENT.Zal2_1a_Kontynuuja_K.ToString(), false);
                      FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.PARENT.Zal2_1a_Kontynuuja_M.ToString(), false);
                      FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.PARENT.Zal2_1a_Kontynuuja_O.ToString(), false);
                }
                wiersz++;
            
        }
        /// <summary>  Eksportuje pozycję załącznika 2 1b do excela. (kolejny wiersz)
        /// </summary>
        /// <param name="wiersz">Indeks aktualnego wiersza dla excela</param>
        /// <param name="pozycja">Pozycja załącznika 2 1b</param>
        /// <param name="excelWorkSheet">Arkusz dokumentu excel</param>
        /// <param name="excelApp">Obiekt aplikacji excel</param>
        private static void ExportPozycjaZal2TemplateTab1BExcel(ref int wiersz, CZal2_1bPozycja pozycja,
            ref Worksheet excelWorkSheet, ref Microsoft.Office.Interop.Excel.Application excelApp)
        {
            // Fifteen right-aligned counts fill columns B through P; every row then also gets the
            // request-level continuing totals in Q to S.
            int i = 2;
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Rozpoczely_K.ToString());
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Rozpoczely_M.ToString());
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Rozpoczely_O.ToString());

            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Powrocily_PoZakonczeniu_K.ToString());
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Powrocily_PoZakonczeniu_M.ToString());
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Powrocily_PoZakonczeniu_O.ToString());

            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Powrocily_PoPrzerwaniu_K.ToString());
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Powrocily_PoPrzerwaniu_M.ToString());
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Powrocily_PoPrzerwaniu_O.ToString());

            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Zakonczyly_K.ToString());
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Zakonczyly_M.ToString());
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Zakonczyly_O.ToString());

            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Przerwaly_K.ToString());
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Przerwaly_M.ToString());
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Przerwaly_O.ToString());


            // The continuing totals keep the template's alignment, as in the 1a writer.
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.PARENT.Zal2_1b_Kontynuuja_K.ToString(), false);
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.PARENT.Zal2_1b_Kontynuuja_M.ToString(), false);
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.PARENT.Zal2_1b_Kontynuuja_O.ToString(), false);
            wiersz++;
        }

        private static void ExportPozycjaZal2TemplateTab2Excel(ref int wiersz, CZal2_2Pozycja pozycja, ref Worksheet excelWorkSheet, ref Microsoft.Office.Interop.Excel.Application excelApp)
        {
            // Column B gets the status label with the template's alignment. Columns C to H then
            // take the six counts in Mr K, M, O and Mp K, M, O order.
            int i = 2;
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Status_Tekst, false);
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Mr_K.ToString());
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Mr_M.ToString());
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Mr_O.ToString());

            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Mp_K.ToString());
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Mp_M.ToString());
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Mp_O.ToString());
            wiersz++;
        }

        private static void ExportPozycjaZal2TemplateTab3Excel(ref int wiersz, CZal2_3Pozycja pozycja, ref Worksheet excelWorkSheet, ref Microsoft.Office.Interop.Excel.Application excelApp)
        {
            // Same layout as table 2, with the age label in column B.
            int i = 2;
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Wiek_Tekst, false);
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Mr_K.ToString());
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Mr_M.ToString());
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Mr_O.ToString());

            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Mp_K.ToString());
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Mp_M.ToString());
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Mp_O.ToString());
            wiersz++;
        }

        private static void ExportPozycjaZal2TemplateTab4Excel(ref int wiersz, CZal2_4Pozycja pozycja, ref Worksheet excelWorkSheet, ref Microsoft.Office.Interop.Excel.Application excelApp)
        {
            // Same layout as table 2, with the education label in column B.
            int i = 2;
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Wyksztalcenie_Tekst, false);
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Mr_K.ToString());
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Mr_M.ToString());
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Mr_O.ToString());

            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Mp_K.ToString());
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Mp_M.ToString());
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Mp_O.ToString());
            wiersz++;
        }

        private static void ExportPozycjaZal2TemplateTab5Excel(ref int wiersz, CZal2_5Pozycja pozycja, ref Worksheet excelWorkSheet, ref Microsoft.Office.Interop.Excel.Application excelApp)
        {
            // Label in column B, then Mr in C and Mp in D, both right-aligned.
            int i = 2;
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Przedsiebiorstwo_Tekst, false);
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Mr.ToString());
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Mp.ToString());
            
            wiersz++;
        }

        private static void ExportPozycjaZal2TemplateTab6Excel(ref int wiersz, CZal2_6Pozycja pozycja, ref Worksheet excelWorkSheet, ref Microsoft.Office.Interop.Excel.Application excelApp)
        {
            // Table 6 values start at column C with WDW. The columns after it are fixed, so D to J
            // always hold the same field whether or not they are filled.
            int i = 3;
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.WDW);
            // When TylkoO is set, only the O totals are written: the K and M cells, D and E here
            // and G and H below, are skipped by moving i ahead two, leaving the template's content
            // there.
            if (!pozycja.TylkoO)
            {
                FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Mr_K);
                FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Mr_M);
            }
            else
            {
                // With TylkoO set, i goes from 4 to 6 here, so Mr_O still lands in column F.
                i += 2;
            }
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Mr_O);
            if (!pozycja.TylkoO)
            {
                FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Mp_K);
                FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Mp_M);
            }
            else
            {
                i += 2;
            }
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Mp_O);
            // Unlike the other writers, this one does not advance wiersz; both callers move the
            // row themselves.
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.SRW);
        }
        private static void ExportPozycjaZal2TemplateTab7Excel(ref int wiersz, CZal2_7Pozycja pozycja, ref Worksheet excelWorkSheet, ref Microsoft.Office.Interop.Excel.Application excelApp)
        {
            // Table 7 is a single row of four right-aligned totals in columns A to D.
            int i = 1;
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Ogolem_MSP.ToString());
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Mikro.ToString());
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Male.ToString());
            FillCellData(ref excelWorkSheet, wiersz, i++, pozycja.Srednie.ToString());
        }
        private static void ExportPozycjaZal2TemplateTab6AddExcel(ref int wiersz, CZal2_6Pozycja pozycja, ref Worksheet excelWorkSheet, ref Microsoft.Office.Interop.Excel.Application excelApp)
        {
            
            // Fills columns C to J exactly as for a template item, then writes the name into B and
            // the Lp number into A, both right-aligned by the default overload. The row is not
            // advanced here either.
            ExportPozycjaZal2TemplateTab6Excel(ref wiersz, pozycja, ref excelWorkSheet, ref excelApp);

            FillCellData(ref excelWorkSheet, wiersz, 2, pozycja.Nazwa);
            FillCellData(ref excelWorkSheet, wiersz, 1, pozycja.Lp.ToString());
        }

        /// <summary>
        /// Column numbers of the document-list sheet. They serve both export into the template and
        /// import as DataTable indexes, where the query's constant first column moves sheet column
        /// A to index 1. From DATA_ZAPLATY on each is one more than the previous, so BRUTTO = 4 + 5
        /// = 9 and ZRODLA = 13.
        /// </summary>
        private static int KOLUMNA_ZADANIE = 1;
        private static int KOLUMNA_NUMER_DOKUMENTU = 2;
        private static int KOLUMNA_NUMER_INNY = 3;
        private static int KOLUMNA_DATA_WYSTAWIENIA = 4;
        private static int KOLUMNA_DATA_ZAPLATY = KOLUMNA_DATA_WYSTAWIENIA + 1;
        private static int KOLUMNA_NAZWA_TOWARU = KOLUMNA_DATA_ZAPLATY + 1;
        private static int KOLUMNA_CROSS = KOLUMNA_NAZWA_TOWARU + 1;
        private static int KOLUMNA_ZADANIA_ZLECONE = KOLUMNA_CROSS + 1;
        private static int KOLUMNA_BRUTTO = KOLUMNA_ZADANIA_ZLECONE + 1;
        private static int KOLUMNA_NETTO = KOLUMNA_BRUTTO + 1;
        private static int KOLUMNA_WYD_KWAL = KOLUMNA_NETTO + 1;
        private static int KOLUMNA_VAT = KOLUMNA_WYD_KWAL + 1;
        private static int KOLUMNA_ZRODLA = KOLUMNA_VAT + 1;

        /// <summary>
        /// The same scheme for the IG sheet, which has no CROSS or ZADANIA_ZLECONE columns, so its
        /// amounts sit two columns further left: BRUTTO_IG is 7 against 9.
        /// </summary>
        private static int KOLUMNA_ZADANIE_IG = 1;
        private static int KOLUMNA_NUMER_DOKUMENTU_IG = 2;
        private static int KOLUMNA_NUMER_INNY_IG = 3;
        private static int KOLUMNA_DATA_WYSTAWIENIA_IG = 4;
        private static int KOLUMNA_DATA_ZAPLATY_IG = KOLUMNA_DATA_WYSTAWIENIA_IG + 1;
        private static int KOLUMNA_NAZWA_TOWARU_IG = KOLUMNA_DATA_ZAPLATY_IG + 1;
        private static int KOLUMNA_BRUTTO_IG = KOLUMNA_NAZWA_TOWARU_IG + 1;
        private static int KOLUMNA_NETTO_IG = KOLUMNA_BRUTTO_IG + 1;
        private static int KOLUMNA_WYD_KWAL_IG = KOLUMNA_NETTO_IG + 1;
        private static int KOLUMNA_VAT_IG = KOLUMNA_WYD_KWAL_IG + 1;
        private static int KOLUMNA_ZRODLA_IG = KOLUMNA_VAT_IG + 1;

        /// <summary> Zwraca pełną ścieżkę do szablonu
        /// </summary>
        public static string NazwaSzablonu(string fileName)
        {
            // The Template folder is looked up next to the executing assembly, independent of the
            // current directory.
            String path = System.Reflection.Assembly.GetExecutingAssembly().Location;
            path = Path.GetDirectoryName(path);
            DirectoryInfo d = new DirectoryInfo(path + @"\Template");
            // fileName is used as a search pattern, so wildcard characters in it would match
            // several files. A missing Template folder makes GetFiles throw.
            FileInfo[] files = d.GetFiles(fileName);

            // The loop returns the full path of the first match; when nothing matches, the method
            // returns an empty string.
            foreach (FileInfo file in files)
            {
                return file.FullName;
            }
            return "";
        }

        /// <summary> Otwiera dokument w domyślnej aplikacji
        /// </summary>
        public static void OtworzDokument(string fileName)
        {
            // A successful open leaves a visible Excel instance running for the user, and nothing
            // here quits it.
            Microsoft.Office.Interop.Excel.Application excelApp = null;
            try
            {
                excelApp = new Microsoft.Office.Interop.Excel.Application();
                excelApp.Workbooks.Open(fileName, Missing.Value, Missing.Value, Missing.Value,
                                        Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                                        Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                                        Missing.Value, Missing.Value, Missing.Value);
                excelApp.Visible = true;
            }
            catch (Exception)
            {
                // After a failed first attempt, any instance already started is quit before the
                // retry.
                if (excelApp != null)
                    excelApp.Quit();
                excelApp = null;

                // zmiana języka MS Excel na angielski
                try
                {
                    // The second attempt runs while an ExcelUILanguageHelper is alive. The helper
                    // is disposed at the end of the using block, after the workbook has been made
                    // visible.
                    using (ExcelUILanguageHelper helper = new ExcelUILanguageHelper())
                    {
                        // otwarcie w uhonorowaniem zmiany języka
                        excelApp = new Microsoft.Office.Interop.Excel.Application();
                        excelApp.Workbooks.Open(fileName, Missing.Value, Missing.Value, Missing.Value,
                                                Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                                                Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                                                Missing.Value, Missing.Value, Missing.Value);
                        excelApp.Visible = true;
                    }

                }
                catch (Exception)
                {
                    // If the retry also fails, the user sees a warning box and no exception leaves
                    // the method.
                    if (excelApp != null)
                        excelApp.Quit();
                    MessageBox.Show("Nie udało się otworzyć dokumentu.", "Informacja",
                                  MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    
                }
            }
        }

        /// <summary> Eksportuje zestawienie dokumentów do Excele na podstawie szablonu do POKL-u
        /// </summary>
        /// <param name="fileName">Nazwa pliku</param>
        /// <param name="cWniosek">Wniosek o płatność</param>
        public static void EksportZestawieniaDokumentow(string fileName, CWniosek cWniosek)
        {
            CultureInfo ci = Thread.CurrentThread.CurrentCulture;
            Microsoft.Office.Interop.Excel.Application excelApp = null;
            try
            {
                // Ustawienie języka i inicjalizecja obektu Excell
                excelApp = new Microsoft.Office.Interop.Excel.Application();
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                // Otwarcie pliku Excel
                Workbook excelWorkBook = excelApp.Workbooks.Open(NazwaSzablonu("szablonPOKL.dat"), System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                                                    System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                                                    System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                                                    System.Type.Missing, System.Reflection.Missing.Value, System.Reflection.Missing.Value);

                // The first sheet of the template receives the list. Row 1 is left for the
                // template's captions, so data start on row 2.
                Worksheet excelWorkSheet = (Worksheet)excelWorkBook.Worksheets[1];

                int wiersz = 2;

                foreach (CZestawienieDokumentowPozycja pozycja in cWniosek.ZestawienieDokumentow)
                {
                    // The writer skips items whose EksportujDoExcela is false without moving the
                    // row; otherwise it fills one row and advances.
                    ExportPozycja2Excel(ref wiersz, pozycja, ref excelWorkSheet, ref excelApp);

                   // A task or indirect-cost heading then gets a second row that holds only the
                   // heading's NUMER_DOKUMENTU in column B. This check does not consult
                   // EksportujDoExcela, so a heading skipped by the writer still writes that cell
                   // on the current row.
                   if (pozycja.FLAGA_KOSZTY_POSREDNIE_NAGLOWEK || pozycja.FLAGA_ZADANIE)
                   {
                       excelWorkSheet.Cells[wiersz, KOLUMNA_NUMER_DOKUMENTU] = pozycja.NUMER_DOKUMENTU;
                       wiersz++;
                   }
                }

                // Close with SaveChanges true writes the workbook under fileName.
                excelWorkBook.Close(true, fileName, System.Type.Missing);

            }
            catch (COMException ex)
            {
                Thread.CurrentThread.CurrentCulture = ci;
               throw new COMException(ex.Message);            	
            }
            catch (Exception ex)
            {
                Thread.CurrentThread.CurrentCulture = ci;
                throw new Exception(ex.Message);
            }
            finally
            {
                if (excelApp != null)
                    excelApp.Quit();
            }
            Thread.CurrentThread.CurrentCulture = ci;
        }

        /// <summary> Eksportuje pozycję zestawienia dokumentów do excela. (kolejny wiersz)
        /// </summary>
        /// <param name="wiersz">Indeks aktualnego wiersza dla excela</param>
        /// <param name="pozycja">Pozycja dokumentu</param>
        /// <param name="excelWorkSheet">Arkusz dokumentu excel</param>
        /// <param name="excelApp">Obiekt aplikacji excel</param>
        private static void ExportPozycja2Excel(ref int wiersz, CZestawienieDokumentowPozycja pozycja,
            ref Worksheet excelWorkSheet, ref Microsoft.Office.Interop.Excel.Application excelApp)
        {
            // Items not flagged for export produce no row at all, and the caller's row index stays
            // where it was.
            if (!pozycja.EksportujDoExcela()) // Czy ustawiono flagę z Processora MS Word
                return;

            // Heading rows are shaded across the whole sheet row, with ColorIndex 20 when
            // FLAGA_ZADANIA_ZLECONE_PODSUMOWANIE is set and 15 otherwise, and carry ZADANIE_TEKST
            // in column A.
            if (pozycja.FLAGA_ZADANIE || pozycja.FLAGA_KOSZTY_POSREDNIE_NAGLOWEK)
            {
                Range excelRange = (Range)excelWorkSheet.Rows[wiersz, System.Type.Missing];
                if (pozycja.FLAGA_ZADANIA_ZLECONE_PODSUMOWANIE)
                    excelRange.Interior.ColorIndex = 20;
                else
                    excelRange.Interior.ColorIndex = 15;


                excelRange.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                excelRange.Interior.Pattern = XlPattern.xlPatternSolid;
                excelWorkSheet.Cells[wiersz, KOLUMNA_ZADANIE] = pozycja.ZADANIE_TEKST;
            }
            else
            {
                // Document rows get one value per column. Amounts are passed as the objects
                // themselves, not through ToString as the Zał.2 writers do.
                excelWorkSheet.Cells[wiersz, KOLUMNA_CROSS] = pozycja.CROSS_FINANCING_2_XLS;
                excelWorkSheet.Cells[wiersz, KOLUMNA_ZADANIA_ZLECONE] = pozycja.ZADANIA_ZLECONE_2_XLS;
                excelWorkSheet.Cells[wiersz, KOLUMNA_NUMER_DOKUMENTU] = pozycja.NUMER_DOKUMENTU;
                excelWorkSheet.Cells[wiersz, KOLUMNA_NUMER_INNY] = pozycja.NUMER_INNY;
                // The issue date is written only when DOKUMENT_DATA_WYSTAWIENIA is not null;
                // otherwise the template cell is left as it is.
                if(pozycja.DOKUMENT_DATA_WYSTAWIENIA!=null)
                excelWorkSheet.Cells[wiersz, KOLUMNA_DATA_WYSTAWIENIA] =pozycja.DOKUMENT_DATA_WYSTAWIENIA_2_XML;
                excelWorkSheet.Cells[wiersz, KOLUMNA_DATA_ZAPLATY] = pozycja.DATA_ZAPLATY_TEKST_2_XLS;
                excelWorkSheet.Cells[wiersz, KOLUMNA_NAZWA_TOWARU] = pozycja.NAZWA_TOWARU;
                excelWorkSheet.Cells[wiersz, KOLUMNA_BRUTTO] = pozycja.KWOTA_BRUTTO;
                excelWorkSheet.Cells[wiersz, KOLUMNA_NETTO] = pozycja.KWOTA_NETTO;
                excelWorkSheet.Cells[wiersz, KOLUMNA_WYD_KWAL] = pozycja.KWOTA_KWAL;
                excelWorkSheet.Cells[wiersz, KOLUMNA_VAT] = pozycja.KWOTA_VAT;
                excelWorkSheet.Cells[wiersz, KOLUMNA_ZRODLA] = pozycja.ZRODLA_FINANSOWANIA;

            }
            wiersz++;
        }

        /// <summary>
        /// Metoda obsługi zdarzenia DoWork.
        /// </summary>
        public void LoadFileAsync(object sender, DoWorkEventArgs e)
        {
            // This handler runs on the worker thread, and the casts fix the order and types of the
            // argument array. The sender must be the BackgroundWorker itself, because the import
            // reports progress and checks cancellation through it, and e.Result carries the
            // validator on to the RunWorkerCompleted handler.
            object[] argumenty = (object[])e.Argument; // plik, wniosek, słownik źródeł finansowania
            e.Result = ImportZestawieniaDokumentow((string)argumenty[0], (CWniosek)argumenty[1], (CSlownik)argumenty[2], (BackgroundWorker)sender);
        }

        // poprawka na przypadki błędnych wartości decimal w arkuszu Excel
        public static bool CheckDecimal(string str)
        {
            int i = str.LastIndexOf(",");
            if (i == -1 && i+3 > str.Length)
                return false;
            return true;
        }

        /// <summary> Zwraca łańcuch połączenia OLE DB do pliku Excel
        /// </summary>
        /// <param name="fileName">Nazwa pliku</param>
        private static string ExcelConnectionString(string fileName)
        {
            // Builds a Jet 4.0 OLE DB connection string for an Excel 97-2003 .xls workbook; a null
            // file name becomes an empty data source.
            OleDbConnectionStringBuilder builder = new OleDbConnectionStringBuilder();
            builder.Provider = "Microsoft.Jet.OLEDB.4.0";
            builder.DataSource = fileName ?? "";
            builder["Extended Properties"] = "Excel 8.0";
            return builder.ConnectionString;
        }
              
        /// <summary> Importuje zestawienie dokumentów z Excela
        /// </summary>
        /// <param name="FileName">Nazwa pliku</param>
        /// <param name="cWniosek">Wniosek o płatność</param>
        /// <returns>Obiekt ImportExcelValidator</returns>
        public static ImportExcelValidator ImportZestawieniaDokumentow(string FileName, CWniosek cWniosek, CSlownik slownikZrodel, BackgroundWorker worker)
        {

            ImportExcelValidator result = new ImportExcelValidator();
            // Counts rows that carry a document number, whether or not their fields then pass
            // validation.
            result.ZaimportowanePozycje = 0;
            OleDbConnection excelConnection = null;
            try
            {
            // Both request calls run before the file is opened. The removal call runs again after
            // the loop if any error was recorded or the import was cancelled.
            cWniosek.UtworzKopieZestawieniaDokumentow();
            cWniosek.UsunDokumentyZZestawienia();

            System.Data.DataTable excelSheets = null;
            string strConn = ExcelConnectionString(FileName);
            excelConnection = new OleDbConnection(strConn);
            excelConnection.Open();
            // The schema table lists the sheets, and only its first entry's TABLE_NAME is used, so
            // the data must be on that sheet.
            excelSheets = excelConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
            if (excelSheets != null)
            {
                string excelCurrentSheet = excelSheets.Rows[0]["TABLE_NAME"].ToString();
                
                // Selecting a constant 0 before * adds a column at index 0, which shifts sheet
                // column A to DataTable index 1 so the 1-based KOLUMNA_* constants index each row
                // directly. With the provider's default header handling, sheet row 1 supplies the
                // column names and the first DataRow is sheet row 2.
                OleDbCommand excelCommand = new OleDbCommand(string.Format("select 0, * from [{0}]", excelCurrentSheet), excelConnection);
                OleDbDataAdapter daExcelAdapter = new OleDbDataAdapter(excelCommand);
                excelSheets = new System.Data.DataTable();
                daExcelAdapter.Fill(excelSheets);

                // Wiersz w excelu, na którym jest pierwszy rekord.
                int wiersz = 2;
                // OffsetRow records the sheet row of the last task heading. wiersz is the sheet
                // row being processed and is used only for error and warning positions.
                int OffsetRow = -1;
                // This is the heading row that following document rows attach to; it stays null
                // until the first row with a task number.
                CZestawienieDokumentowPozycja cZestawienieDokumentowPozycja = null;

                int iLicznik = 0;
                // When the header of DataTable column 8 contains "brutto" (case-sensitive), the
                // sheet lacks the ZADANIA_ZLECONE column. columnOffset then becomes -1 and is
                // applied to the amount and source columns, so BRUTTO is read from index 8 instead
                // of 9, while errors and warnings still report the unshifted column numbers.
                int columnOffset = 0;
               
                // arkusz bez kolumny zadań zleconych - kolumny kwot przesunięte o jedną w lewo
                if(excelSheets.Columns[KOLUMNA_ZADANIA_ZLECONE].ColumnName.IndexOf("brutto")!=-1)
                        columnOffset-=1;
                // Each DataRow stands for one sheet row, in sheet order.
                foreach (DataRow row in excelSheets.Rows)
                {
                    // Cancellation stops the loop at once; the check after the loop then removes
                    // the documents added so far.
                    if (worker.CancellationPending)
                    {
                        result.Cancelled = true;
                        break;
                    }
                    iLicznik++;
                    // Progress is a whole-number percentage of rows visited, so row 10 of 40
                    // reports 25. ReportProgress throws if the worker does not report progress,
                    // and that exception lands in the catch below as an unexpected error.
                    worker.ReportProgress(iLicznik*100/excelSheets.Rows.Count);
                    string numerZadania = Convert.ToString(row[KOLUMNA_ZADANIE]);

                    // A non-empty task cell makes this row a heading, and later rows with an empty
                    // task cell attach their documents to the task found here.
                    if (numerZadania != "")
                    {
                        cZestawienieDokumentowPozycja = cWniosek.DajWierszZadanieZestawienieDokumentow(numerZadania);
                        OffsetRow = wiersz;
                    }
                    else
                    {
                        // Document rows that come before any heading cannot be attached; each is
                        // reported against the task column and skipped.
                        if(cZestawienieDokumentowPozycja==null)
                        {
                        	result.AddError(wiersz, KOLUMNA_ZADANIE, "");
                        	wiersz++;
                        	continue;
                        }

                        string numerDokumentu = "";
                        if (row[KOLUMNA_NUMER_DOKUMENTU] != DBNull.Value)
                        {
                            // An over-long number is reported but still stored below, so the rest
                            // of the row is validated as usual.
                            if(row[KOLUMNA_NUMER_DOKUMENTU].ToString().Length>200)
                            {
                                result.AddError(wiersz, KOLUMNA_NUMER_DOKUMENTU, "Zbyt długi numer dokumentu. Maksymalna liczba znaków to 200."); 
                            }
                            numerDokumentu = Convert.ToString(row[KOLUMNA_NUMER_DOKUMENTU]);
                        }

                        

                        // A row with a document number becomes a new document; a row without one
                        // is checked as an empty row further down.
                        if (numerDokumentu != "")
                        {
                            CZestawienieDokumentowPozycja _cTmpCWniosekWiersz = null;
                            result.ZaimportowanePozycje++;
                            // The new document goes under the task list or the indirect-cost list
                            // according to the heading's flags. If both flags are set, the result
                            // of the second call is the one filled in.
                            if (cZestawienieDokumentowPozycja.FLAGA_ZADANIE)
                            {
                                _cTmpCWniosekWiersz = cWniosek.DodajDokumentDoZestawienia(cZestawienieDokumentowPozycja);
                            }
                            if(cZestawienieDokumentowPozycja.FLAGA_KOSZTY_POSREDNIE_NAGLOWEK)
                            {
                                _cTmpCWniosekWiersz = cWniosek.DodajDokumentDoKosztowPosrednich(cZestawienieDokumentowPozycja);
                            }

                            _cTmpCWniosekWiersz.NUMER_DOKUMENTU = numerDokumentu;


                            // Each field is checked on its own, so one row can collect several
                            // errors, and the document keeps whatever fields were set
                            // successfully.
                            if (row[KOLUMNA_NUMER_INNY] != DBNull.Value)
                            {
                                string numerInny = Convert.ToString(row[KOLUMNA_NUMER_INNY]);
                                _cTmpCWniosekWiersz.NUMER_INNY = numerInny;
                            }
                            else
                            {
                                result.AddError(wiersz, KOLUMNA_NUMER_INNY, "Brak wartości.");
                            }

                            if (row[KOLUMNA_NAZWA_TOWARU] != DBNull.Value)
                            {
                                string nazwaTowaru = Convert.ToString(row[KOLUMNA_NAZWA_TOWARU]);
                                // Names longer than 500 characters are reported and left unset,
                                // unlike the document number, which is stored despite its limit.
                                if (nazwaTowaru.Length > 500)
                                {
                                    result.AddError(wiersz, KOLUMNA_NAZWA_TOWARU, "Zbyt długa nazwa towaru. Maksymalna liczba znaków wynosi 500.");
                                }
                                else
                                {
                                    _cTmpCWniosekWiersz.NAZWA_TOWARU = nazwaTowaru;
                                }
                            }
                            else
                            {
                                result.AddError(wiersz, KOLUMNA_NAZWA_TOWARU, "Brak wartości. ");
                            }

                            // An empty amount cell gives only a warning, while a value
                            // Convert.ToDecimal cannot handle gives an error carrying the
                            // exception text. Text cells are parsed with the thread's current
                            // culture, which this import does not change.
                            try
                            {
                                if (row[KOLUMNA_BRUTTO+columnOffset] != DBNull.Value)
                                {
                                    decimal kwotaBrutto = Convert.ToDecimal(row[KOLUMNA_BRUTTO + columnOffset]);
                                    _cTmpCWniosekWiersz.KWOTA_BRUTTO = kwotaBrutto;
                                }
                                else
                                {
                                    result.AddWarning(wiersz, KOLUMNA_BRUTTO, "");
                                }
                            }
                            catch (Exception ex)
                            {
                                result.AddError(wiersz, KOLUMNA_BRUTTO, ex.Message);
                            }
                            try
                            {
                                if (row[KOLUMNA_NETTO + columnOffset] != DBNull.Value)
                                {
                                    decimal kwotaNetto = Convert.ToDecimal(row[KOLUMNA_NETTO + columnOffset]);
                                    _cTmpCWniosekWiersz.KWOTA_NETTO = kwotaNetto;
                                }
                                else
                                {
                                    result.AddWarning(wiersz, KOLUMNA_NETTO, "");
                                }
                            }
                            catch (Exception ex)
                            {
                                result.AddError(wiersz, KOLUMNA_NETTO, ex.Message);
                            }
                            try
                            {
                                if (row[KOLUMNA_WYD_KWAL + columnOffset] != DBNull.Value)
                                {
                                    decimal kwotaKwal = Convert.ToDecimal(row[KOLUMNA_WYD_KWAL + columnOffset]);
                                    _cTmpCWniosekWiersz.KWOTA_KWAL = kwotaKwal;
                                }
                                else
                                {
                                    result.AddWarning(wiersz, KOLUMNA_WYD_KWAL, "");
                                }
                            }
                            catch (Exception ex)
                            {
                                result.AddError(wiersz, KOLUMNA_WYD_KWAL, ex.Message);
                            }
                            try
                            {
                                if (row[KOLUMNA_VAT + columnOffset] != DBNull.Value)
                                {
                                    decimal kwotaVAT = Convert.ToDecimal(row[KOLUMNA_VAT + columnOffset]);
                                    _cTmpCWniosekWiersz.KWOTA_VAT = kwotaVAT;
                                }
                                else
                                {
                                    result.AddWarning(wiersz, KOLUMNA_VAT, "");
                                }
                            }
                            catch (Exception ex)
                            {
                                result.AddError(wiersz, KOLUMNA_VAT, ex.Message);
                            }

                            // An empty source cell is accepted silently. A filled one must be
                            // found by slownikZrodel.ELEM with false as the second argument;
                            // otherwise an error is recorded and the field stays unset.
                            if (row[KOLUMNA_ZRODLA + columnOffset] != DBNull.Value)
                            {
                                string zrodla = Convert.ToString(row[KOLUMNA_ZRODLA + columnOffset]);

                                if (slownikZrodel.ELEM(zrodla, false) == null)
                                {
                                    result.AddError(wiersz, KOLUMNA_ZRODLA, "");
                                }
                                else
                                {
                                    _cTmpCWniosekWiersz.ZRODLA_FINANSOWANIA = zrodla;
                                }
                            }

                            // The issue date goes through CConvert.StringToDate, and any exception
                            // there becomes an error; the payment date is kept as the text read
                            // from the cell.
                            try
                            {
                                if (row[KOLUMNA_DATA_WYSTAWIENIA] != DBNull.Value)
                                {
                                    string dataWystawieniaString = Convert.ToString(row[KOLUMNA_DATA_WYSTAWIENIA]);
                                    _cTmpCWniosekWiersz.DOKUMENT_DATA_WYSTAWIENIA = CConvert.StringToDate(dataWystawieniaString);
                                }
                            }
                            catch (Exception _ex)
                            {
                                result.AddError(wiersz, KOLUMNA_DATA_WYSTAWIENIA, _ex.Message);
                            }
                            try
                            {
                                if (row[KOLUMNA_DATA_ZAPLATY] != DBNull.Value)
                                {
                                    string dataZaplatyString = Convert.ToString(row[KOLUMNA_DATA_ZAPLATY]);
                                    _cTmpCWniosekWiersz.DATA_ZAPLATY_TEKST_2_XLS = dataZaplatyString;
                                }
                            }
                            catch (Exception _ex)
                            {
                                result.AddError(wiersz, KOLUMNA_DATA_ZAPLATY, _ex.Message);
                            }

                            // The CROSS cell must read N or T in either letter case; an empty cell
                            // or any other text is an error. The original text is stored, not the
                            // upper-cased form.
                            if (row[KOLUMNA_CROSS].ToString().ToUpperInvariant() == "N" || row[KOLUMNA_CROSS].ToString().ToUpperInvariant() == "T")
                            {
                                if (row[KOLUMNA_CROSS] != DBNull.Value)
                                {
                                    string cross = Convert.ToString(row[KOLUMNA_CROSS]);
                                    _cTmpCWniosekWiersz.CROSS_FINANCING_2_XLS = cross;
                                }
                            }
                            else
                            {
                                result.AddError(wiersz, KOLUMNA_CROSS, "Nieprawidłowa wartość");
                            }


                            // ZADANIA_ZLECONE is read only when the sheet has that column; values
                            // other than N or T are passed over without an error.
                            if (columnOffset == 0 && (row[KOLUMNA_ZADANIA_ZLECONE].ToString().ToUpperInvariant() == "N" || row[KOLUMNA_ZADANIA_ZLECONE].ToString().ToUpperInvariant() == "T"))
                            {
                                if (row[KOLUMNA_ZADANIA_ZLECONE] != DBNull.Value)
                                {
                                    string zlecone = Convert.ToString(row[KOLUMNA_ZADANIA_ZLECONE]);
                                    _cTmpCWniosekWiersz.ZADANIA_ZLECONE_2_XLS = zlecone;
                                }
                                else
                                {
                                    result.AddError(wiersz, KOLUMNA_ZADANIA_ZLECONE, "Nieprawidłowa wartość");
                                }
                            }
                        }
                        else // "Pusty" wiersz
                        {
                            // A row without a document number is accepted when every cell is empty
                            // or "0". The query's constant column always reads "0" and DBNull
                            // renders as an empty string, which is why both values are skipped.
                            bool zwrocBlad = false;
                            
                            foreach (object element in row.ItemArray)
                            {
                                if (element.ToString() != "" && element.ToString() != "0")
                                {
                                    zwrocBlad = true;
                                    break;
                                }
                            }

                            if (OffsetRow != wiersz)
                            {
                                if (zwrocBlad)
                                {
                                    result.AddError(wiersz, KOLUMNA_NUMER_DOKUMENTU, "Brak wartości");
                                }
                            }
                        }
                    }
                    // wiersz advances for every row, headings and empty rows included, so reported
                    // positions match sheet rows.
                    wiersz++;
                }
            }
                // Any recorded error, or a pending cancellation, removes the documents again, so
                // the request is left without the file's rows; warnings alone do not trigger this.
                if (result.errorList.Count > 0 || worker.CancellationPending)
                {
                    cWniosek.UsunDokumentyZZestawienia();
                }
                return result;
            }
            catch (Exception ex)
            {
                // Any exception outside the per-field handlers is reported through the validator
                // instead of being thrown. Documents already added are not removed on this path.
                result.UnexpectedError = true;
                result.ErrorMessage = "mess:" + ex.Message + " source:" + ex.Source.ToString();
                return result;
            }
            finally
            {
                // The connection is closed on every path, including both returns above.
                if (excelConnection != null)
                    excelConnection.Close();
            }
        }

        /// <summary> Importuje jedną stronę zestawienia dokumentów z Excela
        /// </summary>
        /// <returns>Obiekt ImportExcelValidator strony; null, gdy nie zgodzono się nadpisać zestawienia</returns>
        public static ImportExcelValidator ImportZestawieniaDokumentowStronicowanie(int StartIndex, ref int pageSize, string FileName, ref int RowsCount, ref string nazwaZadania, CWniosek cWniosek, CSlownik slownikZrodel)
        {

            // firstRecord lets the first row of a page with an empty task cell take the task
            // carried over in nazwaZadania from the previous page.
            bool firstRecord = true;
            // If the request already has documents, the user is asked first; a No answer returns
            // null, which callers must tell apart from an empty validator.
            if (cWniosek.SprawdzCzyIsniejaPozycjeZestawieniaDokumentow())
            {
                // Czy usunąć istniejące zestawienie dokumentów
                DialogResult r = MessageBox.Show("Na zestawieniu dokumentów znajdują się już pozycje. Zostaną one nadpisane. Kontynuować?", "Import z Excela", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (r == DialogResult.No)
                    return null;
            }

            ImportExcelValidator result = new ImportExcelValidator();


                OleDbConnection excelConnection = null;
                System.Data.DataTable excelSheets = null;
                string strConn = ExcelConnectionString(FileName);
                excelConnection = new OleDbConnection(strConn);
                try
                {
                excelConnection.Open();
                excelSheets = excelConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                if (excelSheets != null)
                {
                    string excelCurrentSheet = excelSheets.Rows[0]["TABLE_NAME"].ToString();

                    OleDbCommand excelCommand = new OleDbCommand(string.Format("select 0, * from [{0}]", excelCurrentSheet), excelConnection);
                    OleDbDataAdapter daExcelAdapter = new OleDbDataAdapter(excelCommand);
                    excelSheets = new System.Data.DataTable();
                    daExcelAdapter.Fill(excelSheets);

                    // Wiersz w excelu, na którym jest pierwszy rekord.
                    int wiersz = StartIndex + 1;
                    // StartIndex counts data rows from 1. DataTable index StartIndex-1 is sheet
                    // row StartIndex+1 because the header row is not in the table, so StartIndex 1
                    // reads index 0, which is sheet row 2.
                    int OffsetRow = -1;
                    CZestawienieDokumentowPozycja cZestawienieDokumentowPozycja = null;
                    // RowsCount passes back the total number of data rows so the caller can plan
                    // further pages.
                    RowsCount = excelSheets.Rows.Count;

                    // The loop visits pageSize+1 indexes starting at StartIndex-1. Its bound is
                    // re-read on each pass, so every pageSize++ below lengthens the page by one
                    // row: headings, rows without a task and empty rows do not use up the page,
                    // and the enlarged pageSize reaches the caller through ref.
                    for (int i = StartIndex - 1; i < pageSize+StartIndex; i++)
                    {

                            // Running past the last row ends the page early and returns what has
                            // been gathered so far.
                            if (i >= excelSheets.Rows.Count)
                                return result;
                            DataRow row = excelSheets.Rows[i];
                            bool zaimportowano = true;
                            string numerZadania = Convert.ToString(row[KOLUMNA_ZADANIE]);

                            // The first row with an empty task cell is handled as a heading for
                            // nazwaZadania and does not lengthen the page. firstRecord stays true
                            // until such a row appears.
                            if (firstRecord && numerZadania == "")
                            {
                                numerZadania = nazwaZadania;
                                firstRecord = false;
                                zaimportowano = false;
                            }
                                  
                            if (numerZadania != "")
                            {
                                cZestawienieDokumentowPozycja = cWniosek.DajWierszZadanieZestawienieDokumentow(numerZadania);
                                // nazwaZadania is updated at every heading so that the next page
                                // can continue under the right task.
                                nazwaZadania = numerZadania;
                                OffsetRow = wiersz;
                                // Real headings lengthen the page by one; zaimportowano is false
                                // only for the carried-over heading.
                                if (zaimportowano)
                                {
                                    pageSize++;
                                    zaimportowano = true;
                                }
                            }
                            else if (cZestawienieDokumentowPozycja == null)
                            {
                                // Rows that come before any task are reported and lengthen the
                                // page.
                                result.AddError(wiersz, KOLUMNA_ZADANIE, "");
                                pageSize++;
                            }
                            else
                            {

                                // Document rows are read as in the full import, with these
                                // differences: no length limits apply, and a missing NUMER_INNY or
                                // item name is not reported. Amount columns are never shifted, the
                                // CROSS cell must be an upper-case N or T, and ZADANIA_ZLECONE is
                                // not read.
                                string numerDokumentu = "";
                                if (row[KOLUMNA_NUMER_DOKUMENTU] != DBNull.Value)
                                {
                                    numerDokumentu = Convert.ToString(row[KOLUMNA_NUMER_DOKUMENTU]);
                                }

                                if (numerDokumentu != "")
                                {
                                    CZestawienieDokumentowPozycja _cTmpCWniosekWiersz = null;
                                    
                                    if (cZestawienieDokumentowPozycja.FLAGA_ZADANIE)
                                    {
                                        _cTmpCWniosekWiersz = cWniosek.DodajDokumentDoZestawienia(cZestawienieDokumentowPozycja);
                                    }
                                    if (cZestawienieDokumentowPozycja.FLAGA_KOSZTY_POSREDNIE_NAGLOWEK)
                                    {
                                        _cTmpCWniosekWiersz = cWniosek.DodajDokumentDoKosztowPosrednich(cZestawienieDokumentowPozycja);
                                    }
                                    
                                    _cTmpCWniosekWiersz.NUMER_DOKUMENTU = numerDokumentu;


                                    if (row[KOLUMNA_NUMER_INNY] != DBNull.Value)
                                    {
                                        string numerInny = Convert.ToString(row[KOLUMNA_NUMER_INNY]);
                                        _cTmpCWniosekWiersz.NUMER_INNY = numerInny;
                                    }
                                    

                                    if (row[KOLUMNA_NAZWA_TOWARU] != DBNull.Value)
                                    {
                                        string nazwaTowaru = Convert.ToString(row[KOLUMNA_NAZWA_TOWARU]);

                                        _cTmpCWniosekWiersz.NAZWA_TOWARU = nazwaTowaru;
                                    }


                                    try
                                    {
                                        if (row[KOLUMNA_BRUTTO] != DBNull.Value)
                                        {
                                            decimal kwotaBrutto = Convert.ToDecimal(row[KOLUMNA_BRUTTO]);
                                            _cTmpCWniosekWiersz.KWOTA_BRUTTO = kwotaBrutto;
                                        }
                                        else
                                        {
                                            result.AddWarning(wiersz, KOLUMNA_BRUTTO, "");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        result.AddError(wiersz, KOLUMNA_BRUTTO, ex.Message);
                                    }
                                    try
                                    {
                                        if (row[KOLUMNA_NETTO] != DBNull.Value)
                                        {
                                            decimal kwotaNetto = Convert.ToDecimal(row[KOLUMNA_NETTO]);
                                            _cTmpCWniosekWiersz.KWOTA_NETTO = kwotaNetto;
                                        }
                                        else
                                        {
                                            result.AddWarning(wiersz, KOLUMNA_NETTO, "");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        result.AddError(wiersz, KOLUMNA_NETTO, ex.Message);
                                    }
                                    try
                                    {
                                        if (row[KOLUMNA_WYD_KWAL] != DBNull.Value)
                                        {
                                            decimal kwotaKwal = Convert.ToDecimal(row[KOLUMNA_WYD_KWAL]);
                                            _cTmpCWniosekWiersz.KWOTA_KWAL = kwotaKwal;
                                        }
                                        else
                                        {
                                            result.AddWarning(wiersz, KOLUMNA_WYD_KWAL, "");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        result.AddError(wiersz, KOLUMNA_WYD_KWAL, ex.Message);
                                    }
                                    try
                                    {
                                        if (row[KOLUMNA_VAT] != DBNull.Value)
                                        {
                                            decimal kwotaVAT = Convert.ToDecimal(row[KOLUMNA_VAT]);
                                            _cTmpCWniosekWiersz.KWOTA_VAT = kwotaVAT;
                                        }
                                        else
                                        {
                                            result.AddWarning(wiersz, KOLUMNA_VAT, "");
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        result.AddError(wiersz, KOLUMNA_VAT, ex.Message);
                                    }
                                    if (row[KOLUMNA_ZRODLA] != DBNull.Value)
                                    {
                                        string zrodla = Convert.ToString(row[KOLUMNA_ZRODLA]);

                                        if (slownikZrodel.ELEM(zrodla, false) == null)
                                        {
                                            result.AddError(wiersz, KOLUMNA_ZRODLA, "");
                                        }
                                        else
                                        {
                                            _cTmpCWniosekWiersz.ZRODLA_FINANSOWANIA = zrodla;
                                        }
                                    }
                                    try
                                    {
                                    if (row[KOLUMNA_DATA_WYSTAWIENIA] != DBNull.Value)
                                        {
                                            string dataWystawieniaString = Convert.ToString(row[KOLUMNA_DATA_WYSTAWIENIA]);
                                            _cTmpCWniosekWiersz.DOKUMENT_DATA_WYSTAWIENIA = CConvert.StringToDate(dataWystawieniaString);
                                        }
                                    }
                                    catch (Exception _ex)
                                    {
                                        result.AddError(wiersz, KOLUMNA_DATA_WYSTAWIENIA, _ex.Message);
                                    }
                                    try
                                    {
                                        if (row[KOLUMNA_DATA_ZAPLATY] != DBNull.Value)
                                        {
                                            string dataZaplatyString = Convert.ToString(row[KOLUMNA_DATA_ZAPLATY]);
                                            _cTmpCWniosekWiersz.DATA_ZAPLATY_TEKST_2_XLS = dataZaplatyString;
                                        }
                                    }
                                    catch (Exception _ex)
                                    {
                                        result.AddError(wiersz, KOLUMNA_DATA_ZAPLATY, _ex.Message);
                                    }
                                    if (row[KOLUMNA_CROSS].ToString() == "N" || row[KOLUMNA_CROSS].ToString() == "T")
                                    {
                                        if (row[KOLUMNA_CROSS] != DBNull.Value)
                                        {
                                            string cross = Convert.ToString(row[KOLUMNA_CROSS]);
                                            _cTmpCWniosekWiersz.CROSS_FINANCING_2_XLS = cross;
                                        }
                                    }
                                    else
                                    {
                                        result.AddError(wiersz, KOLUMNA_CROSS, "Nieprawidłowa wartość");
                                    }

                                }

                                else // "Pusty" wiersz
                                {
                                    // Empty rows lengthen the page just as headings do; a row that
                                    // has some content but no document number is still an error.
                                    pageSize++;
                                    bool zwrocBlad = false;

                                    foreach (object element in row.ItemArray)
                                    {
                                        if (element.ToString() != "" && element.ToString() != "0")
                                        {
                                            zwrocBlad = true;
                                            break;
                                        }
                                    }

                                    if (OffsetRow != wiersz)
                                    {
                                        if (zwrocBlad)
                                        {
                                            result.AddError(wiersz, KOLUMNA_NUMER_DOKUMENTU, "Brak wartości");
                                        }
                                    }
                                }
                            }
                            // wiersz tracks the sheet row of index i, always equal to i + 2.
                            wiersz++;
                        }
                    
                }
                }
                finally
                {
                    // The connection is closed whether the page ends normally, early or with an
                    // exception; exceptions here are not caught and reach the caller.
                    excelConnection.Close();
                }
                return result;
        }

        /// <summary> Eksportuje zestawienie dokumentów do Excele na podstawie szablonu do IG
        /// </summary>
        /// <param name="FileName">Nazwa pliku</param>
        /// <param name="cWniosek">Wniosek o płatność</param>
        public static void EksportZestawieniaDokumentowIG(string FileName, GWPIGObj.CWniosek cWniosek)
        {
            CultureInfo ci = Thread.CurrentThread.CurrentCulture;
            Microsoft.Office.Interop.Excel.Application excelApp = null;
            try
            {
                // Ustawienie języka i inicjalizecja obektu Excell
                excelApp = new Microsoft.Office.Interop.Excel.Application();
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                // Otwarcie pliku Excel
                
                Workbook excelWorkBook = excelApp.Workbooks.Open(NazwaSzablonu("szablonIG.dat"), System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                                                    System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                                                    System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                                                    System.Type.Missing, System.Reflection.Missing.Value, System.Reflection.Missing.Value);


                // Same flow as EksportZestawieniaDokumentow, but on the IG template with its
                // narrower column set, walking PostepFinansowyPoPriorytecie.
                Worksheet excelWorkSheet = (Worksheet)excelWorkBook.Worksheets[1];

                int wiersz = 2;

                foreach (GWPIGObj.CPozycjaPostepFinansowy pozycja in cWniosek.PostepFinansowyPoPriorytecie)
                {
                        // ExportPozycja2ExcelIG skips items not flagged for export without moving
                        // the row; the heading check after it does not consult that flag.
                        ExportPozycja2ExcelIG(ref wiersz, pozycja, ref excelWorkSheet, ref excelApp);

                        // Each task heading is followed by one row whose column B is set to an
                        // empty string, which leaves a blank row between the heading and its
                        // documents.
                        if (pozycja.FLAGA_ZADANIE)
                        {
                            excelWorkSheet.Cells[wiersz, KOLUMNA_NUMER_DOKUMENTU_IG] = "";
                            wiersz++;
                        }
                }
                excelWorkBook.Close(true, FileName, System.Type.Missing);

            }
            catch (Exception ex)
            {
                Thread.CurrentThread.CurrentCulture = ci;
                throw new Exception(ex.Message);
            }
            finally
            {
                if (excelApp != null)
                    excelApp.Quit();
            }
            Thread.CurrentThread.CurrentCulture = ci;
        }

        /// <summary> Eksportuje pozycję postępu finansowego do excela. (kolejny wiersz)
        /// </summary>
        /// <param name="wiersz">Indeks aktualnego wiersza dla excela</param>
        /// <param name="pozycja">Pozycja postępu finansowego</param>
        /// <param name="excelWorkSheet">Arkusz dokumentu excel</param>
        /// <param name="excelApp">Obiekt aplikacji excel</param>
        private static void ExportPozycja2ExcelIG(ref int wiersz, GWPIGObj.CPozycjaPostepFinansowy pozycja,
            ref Worksheet excelWorkSheet, ref Microsoft.Office.Interop.Excel.Application excelApp)
        {
            if (!pozycja.EksportujDoExcela()) // Czy ustawiono flagę z Processora MS Word
                return;

            if (pozycja.FLAGA_ZADANIE)
            {
                // Task rows are shaded with ColorIndex 15 across the whole row and show
                // NUMER_DOKUMENTU in column A rather than a separate task text.
                Range excelRange = (Range)excelWorkSheet.Rows[wiersz, System.Type.Missing];
                excelRange.Interior.ColorIndex = 15;
                excelRange.Interior.Pattern = XlPattern.xlPatternSolid;
                excelRange.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                excelWorkSheet.Cells[wiersz, KOLUMNA_ZADANIE_IG] = pozycja.NUMER_DOKUMENTU;
            }
            else
            {
                excelWorkSheet.Cells[wiersz, KOLUMNA_NUMER_DOKUMENTU_IG] = pozycja.NUMER_DOKUMENTU;
                excelWorkSheet.Cells[wiersz, KOLUMNA_NUMER_INNY_IG] = pozycja.NUMER_INNY;
                // Dates are written only when present: the issue date when it is not null, the
                // payment date when it is not an empty string.
                if (pozycja.DOKUMENT_DATA_WYSTAWIENIA != null)
                    excelWorkSheet.Cells[wiersz, KOLUMNA_DATA_WYSTAWIENIA_IG] = pozycja.DOKUMENT_DATA_WYSTAWIENIA_2_XML;
                    if (pozycja.DATA_ZAPLATY_TEKST_2_XLS != "")
                        excelWorkSheet.Cells[wiersz, KOLUMNA_DATA_ZAPLATY_IG] = pozycja.DATA_ZAPLATY_TEKST_2_XLS;
                excelWorkSheet.Cells[wiersz, KOLUMNA_NAZWA_TOWARU_IG] = pozycja.NAZWA_TOWARU;
                excelWorkSheet.Cells[wiersz, KOLUMNA_BRUTTO_IG] = pozycja.KWOTA_BRUTTO;
                excelWorkSheet.Cells[wiersz, KOLUMNA_NETTO_IG] = pozycja.KWOTA_NETTO;
                excelWorkSheet.Cells[wiersz, KOLUMNA_WYD_KWAL_IG] = pozycja.KWOTA_KWAL;
                excelWorkSheet.Cells[wiersz, KOLUMNA_VAT_IG] = pozycja.KWOTA_VAT;
            }
            wiersz++;
        }


        /// <summary>
        /// Wczytuje poszczególne wartości kolumn z pliku
        /// </summary>
        public static void ImportZestawieniaDokumentowIG(string FileName, GWPIGObj.CWniosek cWniosek)
        {
            // Usuwanie wartości starych
            DialogResult r;
            // After the user agrees, this import clears the list itself and returns nothing; a No
            // answer leaves the request untouched.
            if (cWniosek.SprawdzCzyIsniejaPozycjeZestawieniaDokumentow())
            {
                // Czy usunąć istniejące zestawienie dokumentów
                r = MessageBox.Show("Na zestawieniu dokumentów znajdują się już pozycje. Zostaną one nadpisane. Kontynuować?", "Import z Excela", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (r == DialogResult.No)
                    return;
            }
            cWniosek.UsunDokumentyZZestawienia();

            OleDbConnection excelConnection = null;
            System.Data.DataTable excelSheets = null;
            string strConn = ExcelConnectionString(FileName);
            excelConnection = new OleDbConnection(strConn);
            try
            {
            excelConnection.Open();
            excelSheets = excelConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
            if (excelSheets != null)
            {
                string excelCurrentSheet = excelSheets.Rows[0]["TABLE_NAME"].ToString();

                // The same constant-column query as the full import, so the KOLUMNA_*_IG constants
                // index sheet columns directly.
                OleDbCommand excelCommand = new OleDbCommand(string.Format("select 0, * from [{0}]", excelCurrentSheet), excelConnection);
                OleDbDataAdapter daExcelAdapter = new OleDbDataAdapter(excelCommand);
                excelSheets = new System.Data.DataTable();
                daExcelAdapter.Fill(excelSheets);

                GWPIGObj.CPozycjaPostepFinansowy cZestawienieDokumentowPozycja = null;

                foreach (DataRow row in excelSheets.Rows)
                {
                    string numerZadania = Convert.ToString(row[KOLUMNA_ZADANIE_IG]);

                    // A task cell makes the row returned by DajWierszZadanieZestawienieDokumentow
                    // the anchor after which following documents are inserted.
                    if (numerZadania != "")
                    {
                        cZestawienieDokumentowPozycja = cWniosek.DajWierszZadanieZestawienieDokumentow(numerZadania);
                    }
                    else
                    {
                        string numerDokumentu = "";
                        if (row[KOLUMNA_NUMER_DOKUMENTU_IG] != DBNull.Value)
                        {
                            numerDokumentu = Convert.ToString(row[KOLUMNA_NUMER_DOKUMENTU_IG]);
                        }

                        // Rows with neither a task nor a document number are skipped without any
                        // message.
                        if (numerDokumentu != "")
                        {
                            GWPIGObj.CPozycjaPostepFinansowy _cTmpCWniosekWiersz = null;

                            // Each document row creates a new entry, inserts it right after the
                            // anchor and then becomes the anchor itself, so documents keep their
                            // sheet order: with the task at index 4, the first document goes to 5
                            // and the second to 6.
                            _cTmpCWniosekWiersz = cWniosek.PostepFinansowyUtworzNowyWiersz();
                            if (cZestawienieDokumentowPozycja != null)
                            {
                                cWniosek.PostepFinansowyPoPriorytecie.Insert(cWniosek.PostepFinansowyPoPriorytecie.IndexOf(cZestawienieDokumentowPozycja) + 1, _cTmpCWniosekWiersz);
                            }
                            else
                            {
                                // When no task has been met yet, the entry goes just before the
                                // last element of the list.
                                cWniosek.PostepFinansowyPoPriorytecie.Insert(cWniosek.PostepFinansowyPoPriorytecie.Count-1, _cTmpCWniosekWiersz);
                            }
                            // kolejny dokument tego zadania trafia za ten
                            cZestawienieDokumentowPozycja = _cTmpCWniosekWiersz;
                            _cTmpCWniosekWiersz.NUMER_DOKUMENTU = numerDokumentu;


                            if (row[KOLUMNA_NUMER_INNY_IG] != DBNull.Value)
                            {
                                string numerInny = Convert.ToString(row[KOLUMNA_NUMER_INNY_IG]);
                                _cTmpCWniosekWiersz.NUMER_INNY = numerInny;
                            }

                            if (row[KOLUMNA_NAZWA_TOWARU_IG] != DBNull.Value)
                            {
                                string nazwaTowaru = Convert.ToString(row[KOLUMNA_NAZWA_TOWARU_IG]);
                                _cTmpCWniosekWiersz.NAZWA_TOWARU = nazwaTowaru;
                            }

                            // Each conversion failure shows its own modal message and leaves that
                            // field unset, after which reading continues with the next field and
                            // the next row.
                            try
                            {
                                if (row[KOLUMNA_BRUTTO_IG] != DBNull.Value)
                                {
                                    decimal kwotaBrutto = Convert.ToDecimal(row[KOLUMNA_BRUTTO_IG]);
                                    _cTmpCWniosekWiersz.KWOTA_BRUTTO = kwotaBrutto;
                                }
                            }
                            catch
                            {
                                MessageBox.Show("Nie udało się wstawić wartości brutto - sprawdź, czy wprowadzono ją prawidłowo");
                            }
                            try
                            {
                                if (row[KOLUMNA_NETTO_IG] != DBNull.Value)
                                {
                                    decimal kwotaNetto = Convert.ToDecimal(row[KOLUMNA_NETTO_IG]);
                                    _cTmpCWniosekWiersz.KWOTA_NETTO = kwotaNetto;
                                }
                            }
                            catch
                            {
                                MessageBox.Show("Nie udało się wstawić wartości netto - sprawdź, czy wprowadzono ją prawidłowo");
                            }
                            try
                            {
                                if (row[KOLUMNA_WYD_KWAL_IG] != DBNull.Value)
                                {
                                    decimal kwotaKwal = Convert.ToDecimal(row[KOLUMNA_WYD_KWAL_IG]);
                                    _cTmpCWniosekWiersz.KWOTA_KWAL = kwotaKwal;
                                }
                            }
                            catch
                            {
                                MessageBox.Show("Nie udało się wstawić kwoty wydatków kwalifikolwanych - sprawdź, czy wprowadzono ją prawidłowo");
                            }
                            try
                            {
                                if (row[KOLUMNA_VAT_IG] != DBNull.Value)
                                {
                                    decimal kwotaVAT = Convert.ToDecimal(row[KOLUMNA_VAT_IG]);
                                    _cTmpCWniosekWiersz.KWOTA_VAT = kwotaVAT;
                                }
                            }
                            catch
                            {
                                MessageBox.Show("Nie udało się wstawić wartości VAT - sprawdź, czy wprowadzono ją prawidłowo");
                            }
                            if (row[KOLUMNA_DATA_WYSTAWIENIA_IG] != DBNull.Value)
                            {
                                try
                                {
                                    string dataWystawieniaString = Convert.ToString(row[KOLUMNA_DATA_WYSTAWIENIA_IG]);
                                    _cTmpCWniosekWiersz.DOKUMENT_DATA_WYSTAWIENIA = CConvert.StringToDate(dataWystawieniaString);
                                }
                                catch 
                                {
                                    MessageBox.Show("Nie udało się wstawić daty wystawienia dokumentu - sprawdź, czy wprowadzono ją w formacie 'RRRR.MM.DD'");
                                }
                            }

                            // The payment date is skipped when the cell is empty or holds the text
                            // NULL.
                            if (row[KOLUMNA_DATA_ZAPLATY_IG] != DBNull.Value && row[KOLUMNA_DATA_ZAPLATY_IG].ToString() != "NULL")
                            {
                                try
                                {
                                    string dataZaplatyString = Convert.ToString(row[KOLUMNA_DATA_ZAPLATY_IG]);
                                    _cTmpCWniosekWiersz.DATA_ZAPLATY_TEKST_2_XLS = dataZaplatyString;
                                }
                                catch
                                {
                                    MessageBox.Show("Nie udało się wstawić daty zapłaty - sprawdź, czy wprowadzono ją w formacie 'RRRR.MM.DD'");
                                }
                            }
                        }
                    }
                }
            }
            }
            finally
            {
                // The connection is always closed. Exceptions from opening or reading still
                // propagate to the caller, and in that case the renumbering below is not reached.
                excelConnection.Close();
            }
            // PrzenumerujDokumenty runs once, after every row has been inserted and the connection
            // closed.
            cWniosek.PrzenumerujDokumenty();
        }

        
    }
}
