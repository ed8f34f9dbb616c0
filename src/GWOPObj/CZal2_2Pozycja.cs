namespace GWOPObj
{
    /// <summary> Pozycja tabeli 2 załącznika 2 (status uczestnika na rynku pracy)
    /// </summary>
    public class CZal2_2Pozycja : CZal2_MrMpPozycja
    {
        public string Status_Tekst { get; set; }
    }
}
