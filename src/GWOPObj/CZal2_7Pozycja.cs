namespace GWOPObj
{
    /// <summary> Pozycja tabeli 7 załącznika 2: mikro, małe i średnie przedsiębiorstwa
    /// </summary>
    public class CZal2_7Pozycja
    {
        public int Mikro { get; set; }
        public int Male { get; set; }
        public int Srednie { get; set; }
        public int Ogolem_MSP { get { return Mikro + Male + Srednie; } }
    }
}
