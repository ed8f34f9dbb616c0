using System.Collections.Generic;

namespace OMDictionaries
{
    /// <summary> Słownik kodów (np. źródeł finansowania), wypełniany przez wywołującego: kod i jego element (opis)
    /// </summary>
    public class CSlownik : Dictionary<string, string>
    {
        /// <summary> Zwraca element o podanym kodzie, null gdy go nie ma
        /// </summary>
        /// <param name="kod">Kod</param>
        /// <param name="opcja">Drugi argument wywołujących (Helper podaje false); nie zmienia wyniku</param>
        public string ELEM(string kod, bool opcja)
        {
            string element;
            TryGetValue(kod, out element);
            return element;
        }
    }
}
