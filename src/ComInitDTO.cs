/*
 * Parses the startup payload into country and language lists. Element 0 holds country Hashtables
 * and element 1 holds language Hashtables. Both kinds use the keys "id", "Symbol", "Nazwa" and
 * "NazwaOficjalna". GameData.Initialize hands the result to each data model in turn.
 */
using System.Collections;
using System.Collections.Generic;
using Talteno.Extensions;

public class ComInitDTO : IComDTO 
{
    public List<CountryDTO> countryList = new List<CountryDTO>();
    public List<LanguageDTO> languageList = new List<LanguageDTO>();
    
    public void Update(ArrayList arrayList)
    {
        var countryObjects = (ArrayList)arrayList[0];
        var languageObjects = (ArrayList)arrayList[1];

        // Both casts above run before the clears. A payload whose top level has the wrong shape
        // therefore throws and leaves the previous lists untouched.
        countryList.Clear();
        languageList.Clear();

        for (int i = 0; i < countryObjects.Count; ++i)
        {
            var countryObject = (Hashtable)countryObjects[i];

            var countryDTO = new CountryDTO();

            countryDTO.id = (int)countryObject["id"]; 
            // Symbol is upper-cased before it is mapped to Country. If Symbol is missing, the as
            // cast yields null and ToUpper throws.
            countryDTO.country = (countryObject["Symbol"] as string).ToUpper().FromString<Country>();
            countryDTO.name = countryObject["Nazwa"] as string;
            countryDTO.originalName = countryObject["NazwaOficjalna"] as string;

            countryList.Add(countryDTO);
        }


        for (int i = 0; i < languageObjects.Count; ++i)
        {
            var languageObject = (Hashtable)languageObjects[i];
            var languageDTO = new LanguageDTO();

            languageDTO.countryDTO.id = (int)languageObject["id"];
            // cc keeps the Symbol exactly as sent, while the Country mapping below uses the
            // upper-cased form.
            languageDTO.cc = (string)languageObject["Symbol"];

            languageDTO.countryDTO.country = (languageObject["Symbol"] as string).ToUpper().FromString<Country>();

            languageDTO.name = languageObject["Nazwa"] as string;
            languageDTO.originalName = languageObject["NazwaOficjalna"] as string;

            languageList.Add(languageDTO);
            Logger.Log("availableLanguage: " + languageDTO.cc);
        }
    }

   
}
