using System;
using System.Globalization;
using System.IO;
using System.Linq;
using GWPIGObj;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace GWOP2Excel.Tests
{
    public class ZestawienieIGTests
    {
        private static CWniosek Wniosek()
        {
            CWniosek w = new CWniosek();
            w.PostepFinansowyPoPriorytecie.Add(new CPozycjaPostepFinansowy { FLAGA_ZADANIE = true, NUMER_DOKUMENTU = "Zadanie A" });
            w.PostepFinansowyPoPriorytecie.Add(new CPozycjaPostepFinansowy { FLAGA_ZADANIE = true, NUMER_DOKUMENTU = "Zadanie B" });
            return w;
        }

        /// <summary> Zadanie A z dokumentem FV 1, zadanie B z dokumentem pominiętym w eksporcie i dokumentem FV 2
        /// </summary>
        private static string Eksportuj()
        {
            CWniosek w = Wniosek();
            w.PostepFinansowyPoPriorytecie.Insert(1, new CPozycjaPostepFinansowy { NUMER_DOKUMENTU = "FV 1", NUMER_INNY = "K/1", NAZWA_TOWARU = "Laptop", DOKUMENT_DATA_WYSTAWIENIA = new DateTime(2024, 1, 2),
                DATA_ZAPLATY_TEKST_2_XLS = "2024-01-09", KWOTA_BRUTTO = 123m, KWOTA_NETTO = 100m, KWOTA_KWAL = 110m, KWOTA_VAT = 23m });
            w.PostepFinansowyPoPriorytecie.Add(new CPozycjaPostepFinansowy { NUMER_DOKUMENTU = "FV ukryta", FLAGA_EKSPORTUJ_DO_EXCELA = false });
            w.PostepFinansowyPoPriorytecie.Add(new CPozycjaPostepFinansowy { NUMER_DOKUMENTU = "FV 2", NAZWA_TOWARU = "Mysz", KWOTA_BRUTTO = 10.5m });
            string plik = Pliki.Nowy();
            Helper.EksportZestawieniaDokumentowIG(plik, w);
            return plik;
        }

        [Fact]
        public void EksportZestawieniaDokumentowIG_ZadaniaIDokumentyWKolumnachIG()
        {
            ISheet arkusz = Pliki.Arkusz(Eksportuj(), 1);

            Assert.Equal(Pliki.Wiersz(Pliki.Arkusz(Helper.NazwaSzablonu("szablonIG.dat"), 1), 1, 1, 10), Pliki.Wiersz(arkusz, 1, 1, 10));
            Assert.Equal("Zadanie A", Pliki.Komorka(arkusz, 2, 1));
            Assert.Equal(new[] { "", "FV 1", "K/1", "2024-01-02", "2024-01-09", "Laptop", "123", "100", "110", "23" }, Pliki.Wiersz(arkusz, 4, 1, 10));
            Assert.Equal("Zadanie B", Pliki.Komorka(arkusz, 5, 1));
            Assert.Equal(new[] { "", "FV 2", "", "", "", "Mysz", "10.5", "0", "0", "0" }, Pliki.Wiersz(arkusz, 7, 1, 10));
            Assert.Equal(6, arkusz.LastRowNum);
        }

        [Fact]
        public void ImportZestawieniaDokumentowIG_DokumentyPodSwoimiZadaniamiPonumerowane()
        {
            string plik = Eksportuj();
            HSSFWorkbook skoroszyt = Pliki.Otworz(plik);
            IRow dodany = skoroszyt.GetSheetAt(0).CreateRow(7);
            dodany.CreateCell(1).SetCellValue("FV 3");
            dodany.CreateCell(3).SetCellValue("2024.05.06");
            dodany.CreateCell(6).SetCellValue(99.5);
            Pliki.Zapisz(skoroszyt, plik);
            CWniosek wniosek = Wniosek();

            Helper.ImportZestawieniaDokumentowIG(plik, wniosek);

            Assert.Equal(new[] { "Zadanie A", "1 FV 1|K/1|Laptop|2024-01-02|2024-01-09|123|100|110|23", "Zadanie B", "2 FV 2||Mysz|||10.5|0|0|0", "3 FV 3|||2024-05-06||99.5|0|0|0" },
                wniosek.PostepFinansowyPoPriorytecie.Select(p => p.FLAGA_ZADANIE ? p.NUMER_DOKUMENTU : p.LP + " " + string.Join("|", p.NUMER_DOKUMENTU, p.NUMER_INNY, p.NAZWA_TOWARU,
                    p.DOKUMENT_DATA_WYSTAWIENIA_2_XML, p.DATA_ZAPLATY_TEKST_2_XLS, p.KWOTA_BRUTTO.ToString(CultureInfo.InvariantCulture), p.KWOTA_NETTO.ToString(CultureInfo.InvariantCulture),
                    p.KWOTA_KWAL.ToString(CultureInfo.InvariantCulture), p.KWOTA_VAT.ToString(CultureInfo.InvariantCulture))));
            using (File.OpenWrite(plik)) { } // plik zwolniony po imporcie
        }
    }
}
