namespace GWOPObj
{
    /// <summary> Pozycja tabeli 1a załącznika 2: osoby, które rozpoczęły, zakończyły i przerwały udział w projekcie
    /// (K - kobiety, M - mężczyźni, O - ogółem)
    /// </summary>
    public class CZal2_1aPozycja
    {
        public CZal2_1aPozycja(CWniosek parent)
        {
            PARENT = parent;
        }

        /// <summary> Wniosek, do którego należy pozycja
        /// </summary>
        public CWniosek PARENT { get; private set; }

        /// <summary> Opis wiersza (okres rozliczeniowy albo od początku realizacji projektu)
        /// </summary>
        public string Okres { get; set; } = "";

        public int Rozpoczely_K { get; set; }
        public int Rozpoczely_M { get; set; }
        public int Rozpoczely_O { get { return Rozpoczely_K + Rozpoczely_M; } }

        public int Zakonczyly_K { get; set; }
        public int Zakonczyly_M { get; set; }
        public int Zakonczyly_O { get { return Zakonczyly_K + Zakonczyly_M; } }

        public int Przerwaly_K { get; set; }
        public int Przerwaly_M { get; set; }
        public int Przerwaly_O { get { return Przerwaly_K + Przerwaly_M; } }
    }
}
