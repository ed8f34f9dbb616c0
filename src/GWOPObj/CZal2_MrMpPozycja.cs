namespace GWOPObj
{
    /// <summary> Wspólna część pozycji tabel 2, 3 i 4 załącznika 2: liczby osób w kolumnach Mr i Mp
    /// (K - kobiety, M - mężczyźni, O - ogółem)
    /// </summary>
    public abstract class CZal2_MrMpPozycja
    {
        public int Mr_K { get; set; }
        public int Mr_M { get; set; }
        public int Mr_O { get { return Mr_K + Mr_M; } }

        public int Mp_K { get; set; }
        public int Mp_M { get; set; }
        public int Mp_O { get { return Mp_K + Mp_M; } }
    }
}
