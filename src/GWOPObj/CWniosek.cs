using System;
using System.Collections.Generic;
using System.Linq;

namespace GWOPObj
{
    /// <summary> Wniosek o płatność POKL: tabele załącznika 2 i zestawienie dokumentów
    /// </summary>
    public class CWniosek
    {
        public List<CZal2_1aPozycja> Pozycje_Zal2_1a { get; } = new List<CZal2_1aPozycja>();
        public List<CZal2_1bPozycja> Pozycje_Zal2_1b { get; } = new List<CZal2_1bPozycja>();
        public List<CZal2_2Pozycja> Pozycje_Zal2_2 { get; } = new List<CZal2_2Pozycja>();
        public List<CZal2_3Pozycja> Pozycje_Zal2_3 { get; } = new List<CZal2_3Pozycja>();
        public List<CZal2_4Pozycja> Pozycje_Zal2_4 { get; } = new List<CZal2_4Pozycja>();
        public List<CZal2_5Pozycja> Pozycje_Zal2_5 { get; } = new List<CZal2_5Pozycja>();
        public List<CZal2_6Pozycja> Pozycje_Zal2_6 { get; } = new List<CZal2_6Pozycja>();
        public List<CZal2_6Pozycja> Pozycje_Zal2_6_Dodatkowe { get; } = new List<CZal2_6Pozycja>();
        public List<CZal2_7Pozycja> Pozycje_Zal2_7 { get; } = new List<CZal2_7Pozycja>();

        /// <summary> Widoczne pozycje tabeli 6
        /// </summary>
        public List<CZal2_6Pozycja> Pozycje_Zal2_6_TylkoWidoczne
        {
            get { return Pozycje_Zal2_6.Where(p => p.Widoczna).ToList(); }
        }

        public string Zal2_1a_Komentarz { get; set; } = "";
        public string Zal2_1b_Komentarz { get; set; } = "";
        public string Zal2_2_Komentarz { get; set; } = "";
        public string Zal2_3_Komentarz { get; set; } = "";
        public string Zal2_4_Komentarz { get; set; } = "";
        public string Zal2_5_Komentarz { get; set; } = "";
        public string Zal2_6_Komentarz { get; set; } = "";
        public string Zal2_7_Komentarz { get; set; } = "";

        /// <summary> Wartość z ostatniej (narastającej) pozycji tabeli, 0 gdy tabela jest pusta
        /// </summary>
        private static int ZOstatniejPozycji<T>(List<T> pozycje, Func<T, int> wartosc)
        {
            return pozycje.Count == 0 ? 0 : wartosc(pozycje[pozycje.Count - 1]);
        }

        /// <summary> Osoby kontynuujące udział na koniec okresu: rozpoczęły - zakończyły - przerwały
        /// </summary>
        public int Zal2_1a_Kontynuuja_K
        {
            get { return ZOstatniejPozycji(Pozycje_Zal2_1a, p => p.Rozpoczely_K - p.Zakonczyly_K - p.Przerwaly_K); }
        }
        public int Zal2_1a_Kontynuuja_M
        {
            get { return ZOstatniejPozycji(Pozycje_Zal2_1a, p => p.Rozpoczely_M - p.Zakonczyly_M - p.Przerwaly_M); }
        }
        public int Zal2_1a_Kontynuuja_O
        {
            get { return Zal2_1a_Kontynuuja_K + Zal2_1a_Kontynuuja_M; }
        }

        /// <summary> Jak w tabeli 1a, z doliczeniem osób, które powróciły po zakończeniu i po przerwaniu udziału
        /// </summary>
        public int Zal2_1b_Kontynuuja_K
        {
            get { return ZOstatniejPozycji(Pozycje_Zal2_1b, p => p.Rozpoczely_K + p.Powrocily_PoZakonczeniu_K + p.Powrocily_PoPrzerwaniu_K - p.Zakonczyly_K - p.Przerwaly_K); }
        }
        public int Zal2_1b_Kontynuuja_M
        {
            get { return ZOstatniejPozycji(Pozycje_Zal2_1b, p => p.Rozpoczely_M + p.Powrocily_PoZakonczeniu_M + p.Powrocily_PoPrzerwaniu_M - p.Zakonczyly_M - p.Przerwaly_M); }
        }
        public int Zal2_1b_Kontynuuja_O
        {
            get { return Zal2_1b_Kontynuuja_K + Zal2_1b_Kontynuuja_M; }
        }

        /// <summary> Zestawienie dokumentów: nagłówki zadań i kosztów pośrednich, pod każdym jego dokumenty
        /// </summary>
        public List<CZestawienieDokumentowPozycja> ZestawienieDokumentow { get; } = new List<CZestawienieDokumentowPozycja>();

        /// <summary> Kopia zestawienia z chwili wywołania UtworzKopieZestawieniaDokumentow
        /// </summary>
        public List<CZestawienieDokumentowPozycja> KopiaZestawieniaDokumentow { get; private set; }

        private static bool JestNaglowkiem(CZestawienieDokumentowPozycja pozycja)
        {
            return pozycja.FLAGA_ZADANIE || pozycja.FLAGA_KOSZTY_POSREDNIE_NAGLOWEK;
        }

        /// <summary> Zwraca wiersz nagłówkowy o podanym tekście, null gdy go nie ma
        /// </summary>
        public CZestawienieDokumentowPozycja DajWierszZadanieZestawienieDokumentow(string zadanieTekst)
        {
            return ZestawienieDokumentow.FirstOrDefault(p => JestNaglowkiem(p) && p.ZADANIE_TEKST == zadanieTekst);
        }

        /// <summary> Dodaje nowy dokument za ostatnim dokumentem zadania, przed następnym nagłówkiem
        /// </summary>
        public CZestawienieDokumentowPozycja DodajDokumentDoZestawienia(CZestawienieDokumentowPozycja zadanie)
        {
            int indeks = ZestawienieDokumentow.IndexOf(zadanie) + 1;
            while (indeks < ZestawienieDokumentow.Count && !JestNaglowkiem(ZestawienieDokumentow[indeks]))
                indeks++;
            CZestawienieDokumentowPozycja dokument = new CZestawienieDokumentowPozycja();
            ZestawienieDokumentow.Insert(indeks, dokument);
            return dokument;
        }

        /// <summary> Dodaje nowy dokument pod nagłówkiem kosztów pośrednich
        /// </summary>
        public CZestawienieDokumentowPozycja DodajDokumentDoKosztowPosrednich(CZestawienieDokumentowPozycja naglowek)
        {
            return DodajDokumentDoZestawienia(naglowek);
        }

        /// <summary> Usuwa wszystkie dokumenty, nagłówki zostają
        /// </summary>
        public void UsunDokumentyZZestawienia()
        {
            ZestawienieDokumentow.RemoveAll(p => !JestNaglowkiem(p));
        }

        /// <summary> Czy w zestawieniu jest jakiś dokument
        /// </summary>
        public bool SprawdzCzyIsniejaPozycjeZestawieniaDokumentow()
        {
            return ZestawienieDokumentow.Exists(p => !JestNaglowkiem(p));
        }

        /// <summary> Zapamiętuje obecne wiersze zestawienia w KopiaZestawieniaDokumentow
        /// </summary>
        public void UtworzKopieZestawieniaDokumentow()
        {
            KopiaZestawieniaDokumentow = new List<CZestawienieDokumentowPozycja>(ZestawienieDokumentow);
        }
    }
}
