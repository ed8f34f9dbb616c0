using System;
using System.Globalization;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace GWOP2Excel.Tests
{
    /// <summary> Pliki .xls testów: nowa nazwa pliku i odczyt komórek przez NPOI (wiersze i kolumny od 1)
    /// </summary>
    public static class Pliki
    {
        public static string Nowy()
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");
        }

        public static HSSFWorkbook Otworz(string plik)
        {
            using (FileStream strumien = File.OpenRead(plik))
            {
                return new HSSFWorkbook(strumien);
            }
        }

        public static void Zapisz(HSSFWorkbook skoroszyt, string plik)
        {
            using (FileStream strumien = File.Create(plik))
            {
                skoroszyt.Write(strumien);
            }
        }

        public static ISheet Arkusz(string plik, int numer)
        {
            return Otworz(plik).GetSheetAt(numer - 1);
        }

        /// <summary> Tekst komórki, liczba jako tekst, "" gdy komórki nie ma
        /// </summary>
        public static string Komorka(ISheet arkusz, int wiersz, int kolumna)
        {
            ICell komorka = arkusz.GetRow(wiersz - 1) == null ? null : arkusz.GetRow(wiersz - 1).GetCell(kolumna - 1);
            if (komorka == null)
                return "";
            return komorka.CellType == CellType.Numeric ? komorka.NumericCellValue.ToString(CultureInfo.InvariantCulture) : komorka.StringCellValue;
        }

        public static string[] Wiersz(ISheet arkusz, int wiersz, int odKolumny, int doKolumny)
        {
            return Enumerable.Range(odKolumny, doKolumny - odKolumny + 1).Select(kolumna => Komorka(arkusz, wiersz, kolumna)).ToArray();
        }
    }
}
