namespace GWOPObj
{
    /// <summary> Pozycja tabeli 4 załącznika 2 (wykształcenie)
    /// </summary>
    public class CZal2_4Pozycja : CZal2_MrMpPozycja
    {
        public string Wyksztalcenie_Tekst { get; set; }
    }
}
