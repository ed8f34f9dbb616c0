using System.Collections.Generic;

namespace GWOP2Excel
{
    /// <summary> Wynik importu z Excela: liczba zaimportowanych pozycji, błędy i ostrzeżenia w komórkach arkusza
    /// </summary>
    public class ImportExcelValidator
    {
        /// <summary> Błąd lub ostrzeżenie: wiersz i kolumna arkusza oraz opis
        /// </summary>
        public class ImportExcelError
        {
            public int Row;
            public int Column;
            public string Message;
        }

        public int ZaimportowanePozycje;
        public bool Cancelled;
        public bool UnexpectedError;
        public string ErrorMessage;
        public List<ImportExcelError> errorList = new List<ImportExcelError>();
        public List<ImportExcelError> warningList = new List<ImportExcelError>();

        public void AddError(int row, int column, string message)
        {
            errorList.Add(new ImportExcelError { Row = row, Column = column, Message = message });
        }

        public void AddWarning(int row, int column, string message)
        {
            warningList.Add(new ImportExcelError { Row = row, Column = column, Message = message });
        }
    }
}
