/*
 * Mirrors the server's cash and token amounts: after Initialize subscribes, each currency message
 * overwrites both fields and passes the new pair to OnCurrencyAmountChange.
 */
using System;
using System.Collections;

[Serializable]
public class CurrencyDataModel : IInitializable {

	public int cash;
	public int tokens;

    public Action <int, int> OnCurrencyAmountChange;

    public IEnumerator Initialize(ComInitDTO initData)
    {
        ComEventSystem.OnCurrencyAmountChange += CurrencyAmountChange;
        yield return true;
    }

    void CurrencyAmountChange(ComCurrencyDTO comCurrency)
    {
        cash = comCurrency.cash;
        tokens = comCurrency.tokens;
        OnCurrencyAmountChange?.Invoke(cash, tokens);
    }
}
