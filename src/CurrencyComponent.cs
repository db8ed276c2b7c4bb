/*
 * Shows one currency amount in a text label. Start subscribes it to the shared currency change
 * event and OnDestroy unsubscribes it, so the label stays current while the object exists.
 */
using TMPro;
using UnityEngine;

[RequireComponent(typeof(TextMeshProUGUI))]
public class CurrencyComponent : MonoBehaviour {
    [SerializeField]
    private Currency currency;

    [SerializeField]
    private TextMeshProUGUI quantityText;

    private void Start() {
        GameData.Currency.OnCurrencyAmountChange += OnCurrencyChange;
        // Pushes the current cash and token values once so the label is filled before any change
        // event arrives.
        OnCurrencyChange(GameData.Currency.cash, GameData.Currency.tokens);
    }

    private void OnDestroy() {
        GameData.Currency.OnCurrencyAmountChange -= OnCurrencyChange;
    }

    private void OnCurrencyChange(int cash, int tokens) {
        if (quantityText == null) {
            return;
        }

        quantityText.text = currency == Currency.Cash ? Utils.i2s(cash) : Utils.i2s(tokens);
    }
}
