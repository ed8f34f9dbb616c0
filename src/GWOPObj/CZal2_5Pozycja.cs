namespace GWOPObj
{
    /// <summary> Pozycja tabeli 5 załącznika 2 (przedsiębiorstwa)
    /// </summary>
    public class CZal2_5Pozycja
    {
        public string Przedsiebiorstwo_Tekst { get; set; }
        public int Mr { get; set; }
        public int Mp { get; set; }
    }
}
