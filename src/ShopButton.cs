using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A shop tile: set(id, price, amount) fills it; a click raises OnBuy(id).
/// </summary>
public class ShopButton : MonoBehaviour, IPointerClickHandler
{
    public Action<string> OnBuy;
    public TextMeshProUGUI Name;
    public TextMeshProUGUI Price;
    public TextMeshProUGUI Amount;

    protected string id;

    /// <summary>
    /// The name is the id's translation (the id itself without one); the object is named after the id.
    /// </summary>
    public void set(string id, string price, string amount)
    {
        this.id = id;
        name = id;
        Name.text = GameData.TranslateIT(id);
        Price.text = price;
        Amount.text = amount;
    }

    public virtual void OnPointerClick(PointerEventData eventData)
    {
        OnBuy?.Invoke(id);
    }
}
