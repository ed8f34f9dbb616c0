using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using GWOPObj;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using OMDictionaries;
using Xunit;

namespace GWOP2Excel.Tests
{
    public class ZestawienieDokumentowTests
    {
        private static CWniosek Wniosek()
        {
            CWniosek w = new CWniosek();
            w.ZestawienieDokumentow.Add(new CZestawienieDokumentowPozycja { FLAGA_ZADANIE = true, ZADANIE_TEKST = "Zadanie 1" });
            w.ZestawienieDokumentow.Add(new CZestawienieDokumentowPozycja { FLAGA_ZADANIE = true, ZADANIE_TEKST = "Zadanie 2" });
            w.ZestawienieDokumentow.Add(new CZestawienieDokumentowPozycja { FLAGA_KOSZTY_POSREDNIE_NAGLOWEK = true, ZADANIE_TEKST = "Koszty pośrednie" });
            return w;
        }

        private static CWniosek WniosekZDokumentami()
        {
            CWniosek w = Wniosek();
            CZestawienieDokumentowPozycja d = w.DodajDokumentDoZestawienia(w.ZestawienieDokumentow[0]);
            d.NUMER_DOKUMENTU = "FV 1/2024";
            d.NUMER_INNY = "K/1";
            d.DOKUMENT_DATA_WYSTAWIENIA = new DateTime(2024, 3, 15);
            d.DATA_ZAPLATY_TEKST_2_XLS = "2024-03-20";
            d.NAZWA_TOWARU = "Sala";
            d.ZADANIA_ZLECONE = true;
            d.KWOTA_BRUTTO = 1230m;
            d.KWOTA_NETTO = 1000m;
            d.KWOTA_KWAL = 1230m;
            d.KWOTA_VAT = 230m;
            d.ZRODLA_FINANSOWANIA = "EFS";
            d = w.DodajDokumentDoZestawienia(w.ZestawienieDokumentow[0]);
            d.NUMER_DOKUMENTU = "FV 2/2024";
            d.NUMER_INNY = "K/2";
            d.NAZWA_TOWARU = "Catering";
            d.CROSS_FINANCING = true;
            d.KWOTA_BRUTTO = 99.5m;
            d = w.DodajDokumentDoKosztowPosrednich(w.ZestawienieDokumentow[4]);
            d.NUMER_DOKUMENTU = "FV 3/2024";
            d.NUMER_INNY = "K/3";
            d.NAZWA_TOWARU = "Księgowość";
            d.ZRODLA_FINANSOWANIA = "BP";
            return w;
        }

        private static CSlownik Zrodla()
        {
            return new CSlownik { { "EFS", "Europejski Fundusz Społeczny" }, { "BP", "Budżet państwa" } };
        }

        /// <summary> Nagłówek: jego tekst; dokument: jego pola
        /// </summary>
        private static string[] Opis(List<CZestawienieDokumentowPozycja> wiersze)
        {
            return wiersze.Select(p => p.FLAGA_ZADANIE || p.FLAGA_KOSZTY_POSREDNIE_NAGLOWEK ? p.ZADANIE_TEKST
                : string.Join("|", p.NUMER_DOKUMENTU, p.NUMER_INNY, p.DOKUMENT_DATA_WYSTAWIENIA_2_XML, p.DATA_ZAPLATY_TEKST_2_XLS, p.NAZWA_TOWARU, p.CROSS_FINANCING_2_XLS,
                    p.ZADANIA_ZLECONE_2_XLS, p.KWOTA_BRUTTO.ToString(CultureInfo.InvariantCulture), p.KWOTA_NETTO.ToString(CultureInfo.InvariantCulture),
                    p.KWOTA_KWAL.ToString(CultureInfo.InvariantCulture), p.KWOTA_VAT.ToString(CultureInfo.InvariantCulture), p.ZRODLA_FINANSOWANIA)).ToArray();
        }

        /// <summary> Arkusz z szablonu POKL z podanymi wierszami od wiersza 2 (tekst, liczba albo data);
        /// w starym układzie bez kolumny zadań zleconych tytuły od H przesunięte w lewo
        /// </summary>
        private static string Arkusz(bool staryUklad, params object[][] wiersze)
        {
            HSSFWorkbook skoroszyt = Pliki.Otworz(Helper.NazwaSzablonu("szablonPOKL.dat"));
            ISheet arkusz = skoroszyt.GetSheetAt(0);
            if (staryUklad)
                for (int kolumna = 7; kolumna < 13; kolumna++)
                    arkusz.GetRow(0).GetCell(kolumna).SetCellValue(kolumna < 12 ? arkusz.GetRow(0).GetCell(kolumna + 1).StringCellValue : "");
            for (int i = 0; i < wiersze.Length; i++)
            {
                IRow wiersz = arkusz.CreateRow(i + 1);
                for (int kolumna = 0; kolumna < wiersze[i].Length; kolumna++)
                {
                    object wartosc = wiersze[i][kolumna];
                    ICell komorka = wiersz.CreateCell(kolumna);
                    if (wartosc is string)
                        komorka.SetCellValue((string)wartosc);
                    else if (wartosc is DateTime)
                    {
                        komorka.SetCellValue((DateTime)wartosc);
                        komorka.CellStyle = skoroszyt.CreateCellStyle();
                        komorka.CellStyle.DataFormat = skoroszyt.CreateDataFormat().GetFormat("yyyy-mm-dd");
                    }
                    else if (wartosc != null)
                        komorka.SetCellValue(Convert.ToDouble(wartosc));
                }
            }
            string plik = Pliki.Nowy();
            Pliki.Zapisz(skoroszyt, plik);
            return plik;
        }

        /// <summary> Import tak, jak go uruchamia program: LoadFileAsync jako DoWork BackgroundWorkera z postępem
        /// </summary>
        private static ImportExcelValidator Importuj(string plik, CWniosek wniosek)
        {
            BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            worker.DoWork += new Helper().LoadFileAsync;
            RunWorkerCompletedEventArgs wynik = null;
            using (ManualResetEvent koniec = new ManualResetEvent(false))
            {
                worker.RunWorkerCompleted += (s, e) => { wynik = e; koniec.Set(); };
                worker.RunWorkerAsync(new object[] { plik, wniosek, Zrodla() });
                Assert.True(koniec.WaitOne(60000));
            }
            return (ImportExcelValidator)wynik.Result;
        }

        [Fact]
        public void EksportZestawieniaDokumentow_NaglowkiIDokumentyWKolumnachSzablonu()
        {
            string plik = Pliki.Nowy();
            Helper.EksportZestawieniaDokumentow(plik, WniosekZDokumentami());

            ISheet arkusz = Pliki.Arkusz(plik, 1);
            Assert.Equal(Pliki.Wiersz(Pliki.Arkusz(Helper.NazwaSzablonu("szablonPOKL.dat"), 1), 1, 1, 13), Pliki.Wiersz(arkusz, 1, 1, 13));
            Assert.Equal("Zadanie 1", Pliki.Komorka(arkusz, 2, 1));
            Assert.Equal(new[] { "", "FV 1/2024", "K/1", "2024-03-15", "2024-03-20", "Sala", "N", "T", "1230", "1000", "1230", "230", "EFS" }, Pliki.Wiersz(arkusz, 4, 1, 13));
            Assert.Equal(CellType.Numeric, arkusz.GetRow(3).GetCell(8).CellType);
            Assert.Equal(new[] { "", "FV 2/2024", "K/2", "", "", "Catering", "T", "N", "99.5", "0", "0", "0", "" }, Pliki.Wiersz(arkusz, 5, 1, 13));
            Assert.Equal("Zadanie 2", Pliki.Komorka(arkusz, 6, 1));
            Assert.Equal("Koszty pośrednie", Pliki.Komorka(arkusz, 8, 1));
            Assert.Equal("FV 3/2024", Pliki.Komorka(arkusz, 10, 2));
            Assert.Equal(9, arkusz.LastRowNum);
        }

        [Fact]
        public void ImportZestawieniaDokumentow_WyeksportowaneDokumentyWracajaPodSwojeNaglowki()
        {
            CWniosek zrodlowy = WniosekZDokumentami();
            string plik = Pliki.Nowy();
            Helper.EksportZestawieniaDokumentow(plik, zrodlowy);

            CWniosek wniosek = Wniosek();
            ImportExcelValidator wynik = Importuj(plik, wniosek);

            Assert.False(wynik.UnexpectedError, wynik.ErrorMessage);
            Assert.Empty(wynik.errorList);
            Assert.Equal(3, wynik.ZaimportowanePozycje);
            Assert.Equal(Opis(zrodlowy.ZestawienieDokumentow), Opis(wniosek.ZestawienieDokumentow));
        }

        [Fact]
        public void ImportZestawieniaDokumentow_BledyWedlugWierszaIKolumnyBezDokumentowZKopiaZestawienia()
        {
            string plik = Arkusz(false,
                new object[] { "Zadanie X" },
                new object[] { null, "FV 0", "K", null, null, "a", "N" },
                new object[] { "Zadanie 1" },
                new object[] { null, "FV 1", null, null, null, "a", "X" },
                new object[] { null, "FV 2", "K", "nie data", null, "b", "T", "N", "abc", 1, 1, 0, "XYZ" },
                new object[] { null, null, "K" });
            CWniosek wniosek = WniosekZDokumentami();
            string[] przedImportem = Opis(wniosek.ZestawienieDokumentow);

            ImportExcelValidator wynik = Importuj(plik, wniosek);

            Assert.Equal(new[] { "3:1", "5:3", "5:7", "6:9", "6:13", "6:4", "7:2" }, wynik.errorList.Select(b => b.Row + ":" + b.Column));
            Assert.False(wniosek.SprawdzCzyIsniejaPozycjeZestawieniaDokumentow());
            Assert.Equal(new[] { "Zadanie 1", "Zadanie 2", "Koszty pośrednie" }, Opis(wniosek.ZestawienieDokumentow));
            Assert.Equal(przedImportem, Opis(wniosek.KopiaZestawieniaDokumentow));
            using (File.OpenWrite(plik)) { } // plik zwolniony: można go poprawić i zapisać
        }

        [Fact]
        public void ImportZestawieniaDokumentow_StaryUkladBezZadanZleconychIDataJakoData()
        {
            string plik = Arkusz(true,
                new object[] { "Zadanie 2" },
                new object[] { null, "FV 9", "K/9", new DateTime(2024, 3, 15), "2024-04-01", "Usługa", "t", 100, 80, 90, 20, "EFS" });
            CWniosek wniosek = Wniosek();

            ImportExcelValidator wynik = Importuj(plik, wniosek);

            Assert.Empty(wynik.errorList);
            Assert.Equal(new[] { "Zadanie 1", "Zadanie 2", "FV 9|K/9|2024-03-15|2024-04-01|Usługa|T|N|100|80|90|20|EFS", "Koszty pośrednie" }, Opis(wniosek.ZestawienieDokumentow));
        }

        [Fact]
        public void LoadFileAsync_PrzerwanyWorkerDajeCancelledBezDokumentow()
        {
            string plik = Pliki.Nowy();
            Helper.EksportZestawieniaDokumentow(plik, WniosekZDokumentami());
            BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            worker.CancelAsync();
            CWniosek wniosek = Wniosek();
            DoWorkEventArgs e = new DoWorkEventArgs(new object[] { plik, wniosek, Zrodla() });

            new Helper().LoadFileAsync(worker, e);

            Assert.True(((ImportExcelValidator)e.Result).Cancelled);
            Assert.False(wniosek.SprawdzCzyIsniejaPozycjeZestawieniaDokumentow());
        }

        [Fact]
        public void ImportZestawieniaDokumentowStronicowanie_NastepnaStronaPodTymSamymZadaniem()
        {
            string plik = Arkusz(false,
                new object[] { "Zadanie 1" },
                new object[] { null, "" },
                new object[] { null, "A", "K", null, null, "a", "N" },
                new object[] { null, "B", "K", null, null, "b", "X" },
                new object[] { null, "C", "K", null, null, "c", "N" },
                new object[] { "Zadanie 2" },
                new object[] { null, "" },
                new object[] { null, "D", "K", null, null, "d", "N" });
            int pageSize = 2, rowsCount = 0;
            string nazwaZadania = "";
            CWniosek wniosek = Wniosek();

            ImportExcelValidator wynik = Helper.ImportZestawieniaDokumentowStronicowanie(1, ref pageSize, plik, ref rowsCount, ref nazwaZadania, wniosek, Zrodla());

            Assert.Equal(new[] { "5:7" }, wynik.errorList.Select(b => b.Row + ":" + b.Column)); // wiersz arkusza z błędną wartością
            Assert.Equal(new[] { "Zadanie 1", "A", "B", "Zadanie 2", "Koszty pośrednie" }, wniosek.ZestawienieDokumentow.Select(p => p.ZADANIE_TEKST + p.NUMER_DOKUMENTU));
            Assert.Equal(3, pageSize);
            Assert.Equal(8, rowsCount);
            Assert.Equal("Zadanie 1", nazwaZadania);

            int startIndex = 1 + pageSize;
            pageSize = 2;
            wniosek = Wniosek();
            Helper.ImportZestawieniaDokumentowStronicowanie(startIndex, ref pageSize, plik, ref rowsCount, ref nazwaZadania, wniosek, Zrodla());

            Assert.Equal(new[] { "Zadanie 1", "C", "Zadanie 2", "D", "Koszty pośrednie" }, wniosek.ZestawienieDokumentow.Select(p => p.ZADANIE_TEKST + p.NUMER_DOKUMENTU));
            Assert.Equal("Zadanie 2", nazwaZadania);
            using (File.OpenWrite(plik)) { } // plik zwolniony po imporcie
        }

        [Fact]
        public void NazwaSzablonu_SciezkaSzablonuObokBibliotekiLubPustyTekst()
        {
            Assert.True(File.Exists(Helper.NazwaSzablonu("szablonPOKL.dat")));
            Assert.Equal("", Helper.NazwaSzablonu("brak.dat"));
        }

        [Fact]
        public void CheckDecimal_LiczbaZPrzecinkiemLubPustyTekst()
        {
            Assert.True(Helper.CheckDecimal("12,50"));
            Assert.False(Helper.CheckDecimal(""));
        }
    }
}
