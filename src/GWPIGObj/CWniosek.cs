using System.Collections.Generic;
using System.Linq;

namespace GWPIGObj
{
    /// <summary> Wniosek o płatność IG: postęp finansowy, zadania i pod nimi dokumenty
    /// </summary>
    public class CWniosek
    {
        public List<CPozycjaPostepFinansowy> PostepFinansowyPoPriorytecie { get; } = new List<CPozycjaPostepFinansowy>();

        /// <summary> Czy w postępie finansowym jest jakiś dokument
        /// </summary>
        public bool SprawdzCzyIsniejaPozycjeZestawieniaDokumentow()
        {
            return PostepFinansowyPoPriorytecie.Exists(p => !p.FLAGA_ZADANIE);
        }

        /// <summary> Usuwa wszystkie dokumenty, zadania zostają
        /// </summary>
        public void UsunDokumentyZZestawienia()
        {
            PostepFinansowyPoPriorytecie.RemoveAll(p => !p.FLAGA_ZADANIE);
        }

        /// <summary> Zwraca wiersz zadania o podanej nazwie, null gdy go nie ma
        /// </summary>
        public CPozycjaPostepFinansowy DajWierszZadanieZestawienieDokumentow(string zadanie)
        {
            return PostepFinansowyPoPriorytecie.FirstOrDefault(p => p.FLAGA_ZADANIE && p.NUMER_DOKUMENTU == zadanie);
        }

        /// <summary> Nowy wiersz dokumentu, jeszcze nie wstawiony do postępu finansowego
        /// </summary>
        public CPozycjaPostepFinansowy PostepFinansowyUtworzNowyWiersz()
        {
            return new CPozycjaPostepFinansowy();
        }

        /// <summary> Numeruje dokumenty 1, 2, 3 … w kolejności listy
        /// </summary>
        public void PrzenumerujDokumenty()
        {
            int lp = 1;
            foreach (CPozycjaPostepFinansowy pozycja in PostepFinansowyPoPriorytecie)
                if (!pozycja.FLAGA_ZADANIE)
                    pozycja.LP = lp++;
        }
    }
}
