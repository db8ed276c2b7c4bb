/*
 * Describes one playable character variant, built either from a bare id or from a server
 * ArrayList. Both constructors derive the model, skin and variation names by splitting the id on
 * Constants.SEPARATOR. Both also start with an empty price list, which only the ArrayList path
 * fills.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct CharacterDTO
{

    public enum CharacterStatus
    {
        Locked,
        ToBuy,
        Owned
    }

    public string id;
    public string modelName;
    public string skinName;
    public string variationName;
    public List<PriceDTO> prices;
    public string requirements;
    public CharacterStatus charatcerStatus;

    /// <summary>
    /// The id needs at least one separator, or idParts[1] throws. For example, "knight_blue_2"
    /// gives modelName "knight", skinName "knight_blue", and the whole id as variationName. Status
    /// starts as Locked with no requirements.
    /// </summary>
    public CharacterDTO(string id)
    {
        this.id = id;
        this.prices = new List<PriceDTO>();
        charatcerStatus = CharacterStatus.Locked;
        requirements = "";
        string[] idParts = id.Split(Constants.SEPARATOR);
        this.modelName = idParts[0];
        this.skinName = idParts[0] + Constants.SEPARATOR + idParts[1];
        this.variationName = id;
    }

    /// <summary>
    /// Payload layout is [id, cash, tokens, status, requirements].
    /// </summary>
    public CharacterDTO(ArrayList arrayList)
    {
        this.id = (string)arrayList[0];
        this.prices = new List<PriceDTO>();
        int cash = (int)arrayList[1];
        // A zero amount adds no price. So 0 cash and 5 tokens ends with a single Token price, and
        // 0 of both leaves the list empty.
        if (cash != 0)
        {
            this.prices.Add(new PriceDTO(cash, Currency.Cash));
        }
        int tokens = (int)arrayList[2];
        if (tokens != 0)
        {
            this.prices.Add(new PriceDTO(tokens, Currency.Token));
        }
        // Parsing the status text accepts it whatever numeric type it was boxed as.
        charatcerStatus = (CharacterStatus)int.Parse(arrayList[3].ToString());
        // Element 4 is read only for Locked characters, so payloads for other statuses may omit
        // it.
        requirements = charatcerStatus == CharacterStatus.Locked ? (string)arrayList[4] : string.Empty;

        string[] idParts = id.Split(Constants.SEPARATOR);
        this.modelName = idParts[0];
        this.skinName = idParts[0] + Constants.SEPARATOR + idParts[1];
        this.variationName = id;
    }

    public override string ToString()
    {
        return "ID: " + id +
            " | modelName: " + modelName +
            " | skinName: " + skinName +
            " | variationName: " + variationName +
            " | " + prices.ToString() +
            " | requirements " + requirements +
            " | status: " + charatcerStatus ;
    }


}
