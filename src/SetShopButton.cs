using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A set tile: icon, colour swatches, cost in tokens (int1); buyable only while available.
/// </summary>
public class SetShopButton : ShopButton
{
    public int int1;
    public Image icon;
    public Image[] colorImages = new Image[0];

    private bool _available = true;

    public void Available(bool available)
    {
        _available = available;
    }

    public string getName()
    {
        return Name.text;
    }

    public string getPrice()
    {
        return Price.text;
    }

    /// <summary>
    /// path is under Images/, e.g. "Characters/Ninja".
    /// </summary>
    public void SetIcon(string path)
    {
        Utils.LoadImageFromResources(icon, "Images/" + path);
    }

    /// <summary>
    /// Colours as hex strings ("FF8800" or "#FF8800"), one per swatch, in order.
    /// </summary>
    public void setColors(ArrayList colors)
    {
        for (int i = 0; i < colorImages.Length && i < colors.Count; i++)
        {
            int rgb = Convert.ToInt32(colors[i].ToString().TrimStart('#'), 16);
            colorImages[i].color = new Color32((byte)(rgb >> 16), (byte)(rgb >> 8), (byte)rgb, 255);
        }
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        if (_available) base.OnPointerClick(eventData);
    }
}
