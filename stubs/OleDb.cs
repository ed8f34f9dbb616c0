// Stand-in for the Jet OLE DB provider ("Microsoft.Jet.OLEDB.4.0", "Excel 8.0"), which Mono lacks: only the members Helper calls; the .xls file is read with NPOI.
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace System.Data.OleDb
{
    public class OleDbConnectionStringBuilder : DbConnectionStringBuilder
    {
        public string Provider
        {
            set { this["Provider"] = value; }
        }

        public string DataSource
        {
            set { this["Data Source"] = value; }
        }
    }

    public static class OleDbSchemaGuid
    {
        public static readonly Guid Tables = Guid.NewGuid();
    }

    /// <summary> Połączenie z plikiem .xls wskazanym przez Data Source
    /// </summary>
    public class OleDbConnection
    {
        private readonly string plik;
        private FileStream otwartyPlik;
        internal HSSFWorkbook Skoroszyt;

        public OleDbConnection(string connectionString)
        {
            plik = (string)new DbConnectionStringBuilder { ConnectionString = connectionString }["Data Source"];
        }

        /// <summary> Jak Jet: plik zostaje otwarty (inni mogą go tylko czytać) aż do Close
        /// </summary>
        public void Open()
        {
            otwartyPlik = File.OpenRead(plik);
            using (FileStream strumien = File.OpenRead(plik))
            {
                Skoroszyt = new HSSFWorkbook(strumien);
            }
        }

        public void Close()
        {
            if (otwartyPlik != null)
                otwartyPlik.Dispose();
        }

        /// <summary> Tabele skoroszytu: wiersz na arkusz, TABLE_NAME to nazwa arkusza i "$"
        /// </summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            DataTable tabele = new DataTable();
            tabele.Columns.Add("TABLE_NAME");
            for (int i = 0; i < Skoroszyt.NumberOfSheets; i++)
                tabele.Rows.Add(Skoroszyt.GetSheetName(i) + "$");
            return tabele;
        }
    }

    public class OleDbCommand
    {
        internal readonly string Zapytanie;
        internal readonly OleDbConnection Polaczenie;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            Zapytanie = cmdText;
            Polaczenie = connection;
        }
    }

    public class OleDbDataAdapter
    {
        private readonly OleDbCommand polecenie;

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            polecenie = selectCommand;
        }

        /// <summary> Wykonuje "select stała, …, * from [Arkusz$]": pierwszy wiersz arkusza nazywa kolumny, każdy dalszy
        /// do ostatniego użytego to wiersz danych (puste komórki DBNull, liczby jako double, daty jako DateTime, tekst jako tekst)
        /// </summary>
        public int Fill(DataTable dataTable)
        {
            Match zapytanie = Regex.Match(polecenie.Zapytanie, @"^select\s+(.+?)\s+from\s+\[(.+)\$\]$", RegexOptions.IgnoreCase);
            ISheet arkusz = polecenie.Polaczenie.Skoroszyt.GetSheet(zapytanie.Groups[2].Value);
            IRow naglowek = arkusz.GetRow(arkusz.FirstRowNum);
            int liczbaKolumn = 0;
            for (int i = arkusz.FirstRowNum; i <= arkusz.LastRowNum; i++)
                if (arkusz.GetRow(i) != null)
                    liczbaKolumn = Math.Max(liczbaKolumn, arkusz.GetRow(i).LastCellNum);

            List<Func<IRow, object>> kolumny = new List<Func<IRow, object>>();
            foreach (string element in Regex.Split(zapytanie.Groups[1].Value, @"\s*,\s*"))
            {
                if (element == "*")
                {
                    for (int i = 0; i < liczbaKolumn; i++)
                    {
                        int kolumna = i;
                        object nazwa = naglowek == null ? DBNull.Value : Wartosc(naglowek.GetCell(kolumna));
                        dataTable.Columns.Add(nazwa == DBNull.Value || dataTable.Columns.Contains(nazwa.ToString()) ? "F" + (kolumna + 1) : nazwa.ToString(), typeof(object));
                        kolumny.Add(wiersz => wiersz == null ? DBNull.Value : Wartosc(wiersz.GetCell(kolumna)));
                    }
                }
                else
                {
                    int liczba;
                    object stala = int.TryParse(element, out liczba) ? (object)liczba : element.Trim('\'');
                    dataTable.Columns.Add("Expr" + (1000 + dataTable.Columns.Count), typeof(object));
                    kolumny.Add(wiersz => stala);
                }
            }

            for (int i = arkusz.FirstRowNum + 1; i <= arkusz.LastRowNum; i++)
            {
                IRow wiersz = arkusz.GetRow(i);
                dataTable.Rows.Add(kolumny.Select(kolumna => kolumna(wiersz)).ToArray());
            }
            return dataTable.Rows.Count;
        }

        /// <summary> DateUtil z NPOI pamięta ostatni sprawdzony format we wspólnych polach: importy w kilku wątkach sprawdzają go po kolei
        /// </summary>
        private static readonly object sprawdzanieFormatu = new object();

        private static object Wartosc(ICell komorka)
        {
            if (komorka != null && komorka.CellType == CellType.Numeric)
                lock (sprawdzanieFormatu)
                    return DateUtil.IsCellDateFormatted(komorka) ? (object)komorka.DateCellValue : komorka.NumericCellValue;
            if (komorka != null && komorka.CellType == CellType.String && komorka.StringCellValue != "")
                return komorka.StringCellValue;
            return DBNull.Value;
        }
    }
}
