namespace GWOPObj
{
    /// <summary> Pozycja tabeli 3 załącznika 2 (przedział wieku)
    /// </summary>
    public class CZal2_3Pozycja : CZal2_MrMpPozycja
    {
        public string Wiek_Tekst { get; set; }
    }
}
