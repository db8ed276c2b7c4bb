/*
 * Holds the player's cash and token balances. Update reads [cash, tokens], both as boxed ints, and
 * ToString prints them for logs.
 */
using System.Collections;

[System.Serializable]
public class ComCurrencyDTO : IComDTO
{
    public int cash;

    public int tokens;

    public override string ToString()
    {
        return "[CurrencyDTO] cash: " + cash.ToString() + ", tokens: " + tokens;
    }

    public void Update(ArrayList arrayList)
    {
        cash = (int)arrayList[0];
        tokens = (int)arrayList[1];
    }
}
