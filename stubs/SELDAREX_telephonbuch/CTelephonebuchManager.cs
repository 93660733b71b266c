// Stand-in for the client of the "Das Telefonbuch" phone-book web service (SELDAREX_telephonbuch),
// whose proxy is not in the repository and whose server can't be reached here. Only the members
// the code calls are here: the search finds nothing.
namespace SELDAREX_telephonbuch
{
    /// <summary>One entry of the phone book; the reader reads its public fields by name.</summary>
    public class CContactsDTB
    {
        public string Street;
        public string StreetNumber;
        public string ZipCode;
        public string City;
    }

    public class CTelephonebuchManager
    {
        public void initialise(string connectionString)
        {
        }

        public CContactsDTB[] Search(string name, string firstname, string street, string city, string zip, string area, string phone)
        {
            return new CContactsDTB[0];
        }
    }
}
