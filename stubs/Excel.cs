// Stand-in for Microsoft.Office.Interop.Excel (Excel, a host program these machines lack): only the members Helper calls; the workbook is held in NPOI (HSSF, .xls).
using System;
using System.IO;
using System.Reflection;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlPattern { xlPatternSolid = 1 }
    public enum XlHAlign { xlHAlignLeft = -4131, xlHAlignRight = -4152 }
    public enum XlFileFormat { xlWorkbookNormal = -4143 }
    public enum XlSaveAsAccessMode { xlNoChange = 1 }
    public enum XlInsertShiftDirection { xlShiftDown = -4121 }

    /// <summary> Aplikacja Excel: kolekcja skoroszytów; okna nie ma, Visible jest zwykłą właściwością
    /// </summary>
    public class Application
    {
        public Workbooks Workbooks { get; } = new Workbooks();
        public bool Visible { get; set; }

        /// <summary> Zamyka Excela; stand-in nie uruchamia procesu, więc nie ma czego kończyć
        /// </summary>
        public void Quit()
        {
        }
    }

    public class Workbooks
    {
        /// <summary> Nowy skoroszyt z jednym arkuszem
        /// </summary>
        public Workbook Add(object Template)
        {
            HSSFWorkbook skoroszyt = new HSSFWorkbook();
            skoroszyt.CreateSheet("Arkusz1");
            return new Workbook(skoroszyt);
        }

        /// <summary> Otwiera plik .xls (także pod rozszerzeniem .xlt lub .dat); pozostałe parametry Excela są pomijane
        /// </summary>
        public Workbook Open(string Filename, params object[] pozostale)
        {
            using (FileStream plik = File.OpenRead(Filename))
            {
                return new Workbook(new HSSFWorkbook(plik));
            }
        }
    }

    public class Workbook
    {
        private readonly HSSFWorkbook skoroszyt;

        public Workbook(HSSFWorkbook skoroszyt)
        {
            this.skoroszyt = skoroszyt;
            Worksheets = new Sheets(skoroszyt);
        }

        public Sheets Worksheets { get; private set; }

        /// <summary> Zamyka skoroszyt, przy SaveChanges == true zapisując go do pliku Filename
        /// </summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            if (true.Equals(SaveChanges))
                SaveAs(Filename);
        }

        /// <summary> Zapisuje skoroszyt jako plik .xls; pozostałe parametry Excela są pomijane
        /// </summary>
        public void SaveAs(object Filename, params object[] pozostale)
        {
            using (FileStream plik = File.Create((string)Filename))
            {
                skoroszyt.Write(plik);
            }
        }
    }

    public class Sheets
    {
        private readonly HSSFWorkbook skoroszyt;

        public Sheets(HSSFWorkbook skoroszyt)
        {
            this.skoroszyt = skoroszyt;
        }

        /// <summary> Arkusz o numerze liczonym od 1
        /// </summary>
        public Worksheet this[int Index]
        {
            get { return new Worksheet(skoroszyt.GetSheetAt(Index - 1)); }
        }

        /// <summary> Dodaje nowy arkusz przed aktywnym i czyni go aktywnym
        /// </summary>
        public Worksheet Add(object Before, object After, object Count, object Type)
        {
            // Before, After, Count and Type are ignored, unlike Excel, which places the new sheet
            // before Before or after After when either is given.
            int indeks = skoroszyt.ActiveSheetIndex;
            ISheet arkusz = skoroszyt.CreateSheet("Arkusz" + (skoroszyt.NumberOfSheets + 1));
            skoroszyt.SetSheetOrder(arkusz.SheetName, indeks);
            skoroszyt.SetActiveSheet(indeks);
            return new Worksheet(arkusz);
        }
    }

    public class Worksheet
    {
        private readonly ISheet arkusz;

        public Worksheet(ISheet arkusz)
        {
            this.arkusz = arkusz;
        }

        public string Name
        {
            get { return arkusz.SheetName; }
            set { arkusz.Workbook.SetSheetName(arkusz.Workbook.GetSheetIndex(arkusz), value); }
        }

        /// <summary> Cały arkusz: [wiersz, kolumna] to komórka
        /// </summary>
        public Range Cells
        {
            get { return new Range(arkusz, 1, 1, Range.OSTATNI_WIERSZ, Range.OSTATNIA_KOLUMNA); }
        }

        /// <summary> Cały arkusz: [wiersz, Type.Missing] to cały wiersz
        /// </summary>
        public Range Rows
        {
            get { return Cells; }
        }

        /// <summary> Zakres między dwiema komórkami (adresy typu "A225" lub komórki), w dowolnej kolejności
        /// </summary>
        public Range get_Range(object Cell1, object Cell2)
        {
            Range a = Komorka(Cell1);
            Range b = Komorka(Cell2);
            return new Range(arkusz, Math.Min(a.Wiersz1, b.Wiersz1), Math.Min(a.Kolumna1, b.Kolumna1),
                                     Math.Max(a.Wiersz2, b.Wiersz2), Math.Max(a.Kolumna2, b.Kolumna2));
        }

        private Range Komorka(object adres)
        {
            if (adres is Range)
                return (Range)adres;
            CellReference komorka = new CellReference((string)adres);
            return new Range(arkusz, komorka.Row + 1, komorka.Col + 1, komorka.Row + 1, komorka.Col + 1);
        }
    }

    /// <summary> Zakres komórek arkusza (wiersze i kolumny liczone od 1); formatowanie to zwykłe właściwości
    /// </summary>
    public class Range
    {
        public const int OSTATNI_WIERSZ = 65536;
        public const int OSTATNIA_KOLUMNA = 256;

        private readonly ISheet arkusz;
        public readonly int Wiersz1, Kolumna1, Wiersz2, Kolumna2;

        public Range(ISheet arkusz, int wiersz1, int kolumna1, int wiersz2, int kolumna2)
        {
            this.arkusz = arkusz;
            Wiersz1 = wiersz1;
            Kolumna1 = kolumna1;
            Wiersz2 = wiersz2;
            Kolumna2 = kolumna2;
        }

        /// <summary>
        /// Formatting set here stays on this Range object only and never reaches the cells or the
        /// saved file, unlike Excel, which formats the cells.
        /// </summary>
        public Interior Interior { get; } = new Interior();
        public Font Font { get; } = new Font();
        public object HorizontalAlignment { get; set; }
        public object RowHeight { get; set; }
        public object WrapText { get; set; }

        /// <summary> Komórka zakresu, a przy ColumnIndex == Type.Missing cały wiersz; przypisanie zapisuje wartość komórki
        /// (tekst jako tekst, liczby jako liczby, null czyści komórkę)
        /// </summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            get
            {
                int wiersz = Wiersz1 + Convert.ToInt32(RowIndex) - 1;
                if (ColumnIndex is Missing)
                    return new Range(arkusz, wiersz, Kolumna1, wiersz, Kolumna2);
                int kolumna = Kolumna1 + Convert.ToInt32(ColumnIndex) - 1;
                return new Range(arkusz, wiersz, kolumna, wiersz, kolumna);
            }
            set
            {
                Range zakres = (Range)this[RowIndex, ColumnIndex];
                IRow wiersz = arkusz.GetRow(zakres.Wiersz1 - 1) ?? arkusz.CreateRow(zakres.Wiersz1 - 1);
                ICell komorka = wiersz.GetCell(zakres.Kolumna1 - 1) ?? wiersz.CreateCell(zakres.Kolumna1 - 1);
                if (value == null)
                    komorka.SetCellType(CellType.Blank);
                else if (value is string)
                    komorka.SetCellValue((string)value);
                else
                    komorka.SetCellValue(Convert.ToDouble(value));
            }
        }

        /// <summary> Całe wiersze zakresu
        /// </summary>
        public Range EntireRow
        {
            get { return new Range(arkusz, Wiersz1, 1, Wiersz2, OSTATNIA_KOLUMNA); }
        }

        /// <summary> Wstawia puste wiersze w miejscu zakresu, przesuwając niższe wiersze w dół
        /// </summary>
        public void Insert(object Shift, object CopyOrigin)
        {
            // Whole rows always move down, whatever the range's columns or Shift; in Excel,
            // xlShiftDown on a partial range moves only that range's columns.
            if (arkusz.LastRowNum >= Wiersz1 - 1)
                arkusz.ShiftRows(Wiersz1 - 1, arkusz.LastRowNum, Wiersz2 - Wiersz1 + 1);
        }

        /// <summary> Usuwa wiersze zakresu, przesuwając niższe wiersze w górę
        /// </summary>
        public void Delete(object Shift)
        {
            for (int i = Wiersz1 - 1; i < Wiersz2; i++)
            {
                IRow wiersz = arkusz.GetRow(i);
                if (wiersz != null)
                    arkusz.RemoveRow(wiersz);
            }
            if (arkusz.LastRowNum >= Wiersz2)
                arkusz.ShiftRows(Wiersz2, arkusz.LastRowNum, Wiersz1 - Wiersz2 - 1);
        }

        /// <summary> Scala komórki zakresu
        /// </summary>
        public void Merge(object Across)
        {
            // Across is ignored here, whereas Excel with Across true merges each row of the range
            // separately.
            arkusz.AddMergedRegion(new CellRangeAddress(Wiersz1 - 1, Wiersz2 - 1, Kolumna1 - 1, Kolumna2 - 1));
        }
    }

    public class Interior
    {
        public object Color { get; set; }
        public object ColorIndex { get; set; }
        public object Pattern { get; set; }
    }

    public class Font
    {
        public object Color { get; set; }
        public object Size { get; set; }
        public object Bold { get; set; }
        public object Italic { get; set; }
    }
}
