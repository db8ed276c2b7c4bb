/*
 * A pointer click on this object opens the lobby shop at openCategory.
 */
using AreaUI;
using UnityEngine;
using UnityEngine.EventSystems;

public class ShopOpener : MonoBehaviour, IPointerClickHandler
{
    public ShopCategories openCategory;

    public void OnPointerClick(PointerEventData eventData)
    {
        LobbyUIViews.OpenShop(openCategory);
    }
}
