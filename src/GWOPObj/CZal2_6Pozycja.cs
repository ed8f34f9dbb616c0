namespace GWOPObj
{
    /// <summary> Pozycja tabeli 6 załącznika 2: wskaźnik priorytetu i działania; wartości są tekstem wpisywanym jak podano
    /// </summary>
    public class CZal2_6Pozycja
    {
        public int Priorytet { get; set; }
        public int Dzialanie { get; set; }
        /// <summary> Wiersz wskaźnika; -1 dla wiersza bez wartości
        /// </summary>
        public int Wiersz { get; set; }
        public int Lp { get; set; }
        public string Nazwa { get; set; }
        /// <summary> Czy wskaźnik ma tylko wartości ogółem (bez podziału na K i M)
        /// </summary>
        public bool TylkoO { get; set; }
        /// <summary> Czy pozycja jest widoczna (Pozycje_Zal2_6_TylkoWidoczne)
        /// </summary>
        public bool Widoczna { get; set; } = true;

        public string WDW { get; set; }
        public string Mr_K { get; set; }
        public string Mr_M { get; set; }
        public string Mr_O { get; set; }
        public string Mp_K { get; set; }
        public string Mp_M { get; set; }
        public string Mp_O { get; set; }
        public string SRW { get; set; }
    }
}
