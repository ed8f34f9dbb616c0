using System.Collections.Generic;

namespace OMDictionaries
{
    /// <summary> Słownik kodów (np. źródeł finansowania), wypełniany przez wywołującego: kod i jego element (opis)
    /// </summary>
    public class CSlownik : Dictionary<string, string>
    {
        /// <summary> Zwraca element o podanym kodzie; gdy go nie ma: null, a przy wymagany == true wyjątek
        /// </summary>
        public string ELEM(string kod, bool wymagany)
        {
            string element;
            if (TryGetValue(kod, out element) || !wymagany)
                return element;
            throw new KeyNotFoundException(kod);
        }
    }
}
