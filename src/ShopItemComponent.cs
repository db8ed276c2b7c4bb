/*
 * Shop item data and its display card. ShopItemDTO holds one item's id, category, sprite, text,
 * price and flags. ShopItemComponent.Initialize copies these into the card, showing the preview
 * button only for previewable items and the buy button only for unbought ones. Both buttons report
 * the card itself, so a listener reads shopItem from the sender.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public struct ShopItemDTO
{
    public string id;
    public ShopCategories category;
    public Sprite sprite;
    public string title;
    public string description;
    public float price;
    public bool previable;
    public bool bought;

    /// <summary>
    /// Parameter order differs from field order, with bought before previable, so positional calls
    /// must follow this signature.
    /// </summary>
    public ShopItemDTO(string id,ShopCategories category,Sprite sprite, string title, string description, float price ,bool bought,bool previable)
    {
        this.id = id;
        this.category = category;
        this.sprite = sprite;
        this.title = title;
        this.description = description;
        this.price = price;
        this.bought = bought;
        this.previable = previable;
    }

    public override string ToString()
    {
        return $"id: {id}, category: {category}, sprite: {sprite}, title: {title}, description {description}, price: {price}, bought: {bought}, previable: {previable}";
        
    }
}

public class ShopItemComponent : MonoBehaviour
{
    [SerializeField] Image m_image;
    [SerializeField] TextMeshProUGUI m_titleText;
    [SerializeField] TextMeshProUGUI m_descriptionText;
    [SerializeField] Button m_buyButton;
    [SerializeField] Button m_previewButton;

    public Action<ShopItemComponent> OnItemBuyRequest;
    public Action<ShopItemComponent> OnItemPreviewRequest;

    /// <summary>
    /// ShopItemDTO is a struct, so reading this returns a copy. Changing fields on that copy does
    /// not update the card; call Initialize again instead.
    /// </summary>
    public ShopItemDTO shopItem
    {
        get;
        private set;
    }

    private void Awake()
    {
        // Listeners are added once in Awake, so Initialize can refill the same card without
        // duplicating them.
        m_buyButton.onClick.AddListener(OnBuyClick);
        m_previewButton.onClick.AddListener(OnPreviewClick);
    }

    public void Initialize(ShopItemDTO itemDTO)
    {
        shopItem = itemDTO;
        m_image.sprite = itemDTO.sprite;
        m_titleText.text = itemDTO.title;
        m_descriptionText.text = itemDTO.description;
        m_previewButton.gameObject.SetActive(itemDTO.previable);
        m_buyButton.gameObject.SetActive(!itemDTO.bought);

        TextMeshProUGUI buttonTitle = m_buyButton.GetComponentInChildren<TextMeshProUGUI>();
        TextMeshProUGUI previewTitle = m_previewButton.GetComponentInChildren<TextMeshProUGUI>();

        if (previewTitle != null)
        {
            previewTitle.text = $"Preview";
        }

        if (buttonTitle != null)
        {
            // The "0.00" format gives two decimals: a price of 4.5 shows "Buy 4.50", with the
            // current culture's decimal separator.
            buttonTitle.text = $"Buy {itemDTO.price:0.00}";
        }
    }

    private void OnBuyClick()
    {
        OnItemBuyRequest?.Invoke(this);
    }

    private void OnPreviewClick()
    {
        Logger.Log("OnPreviewClick");
        OnItemPreviewRequest?.Invoke(this);
    }

    private void OnDestroy()
    {
        // Drops the listener references when the card is destroyed.
        OnItemBuyRequest = null;
        OnItemPreviewRequest = null;
    }
}
