namespace GWOPObj
{
    /// <summary> Pozycja tabeli 1b załącznika 2: jak w tabeli 1a, a także osoby, które powróciły do projektu
    /// </summary>
    public class CZal2_1bPozycja : CZal2_1aPozycja
    {
        public CZal2_1bPozycja(CWniosek parent) : base(parent)
        {
        }

        public int Powrocily_PoZakonczeniu_K { get; set; }
        public int Powrocily_PoZakonczeniu_M { get; set; }
        public int Powrocily_PoZakonczeniu_O { get { return Powrocily_PoZakonczeniu_K + Powrocily_PoZakonczeniu_M; } }

        public int Powrocily_PoPrzerwaniu_K { get; set; }
        public int Powrocily_PoPrzerwaniu_M { get; set; }
        public int Powrocily_PoPrzerwaniu_O { get { return Powrocily_PoPrzerwaniu_K + Powrocily_PoPrzerwaniu_M; } }
    }
}
