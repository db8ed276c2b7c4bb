/*
 * Tags a category panel in the equipment UI with the EquipmentCategory that UIEquipmentWindow
 * matches when opening a category, and exposes the panel's AutoGridLayout.
 */
using UnityEngine;
using UnityEngine.UI;
using Talteno.UI;

[RequireComponent(typeof(AutoGridLayout))]
public class UIEquipCategoryWindow : UIOpenableElement
{
    public EquipmentCategory category;
    AutoGridLayout c_autoGridLayout;
    public AutoGridLayout autoGridLayout
    {
        get
        {
            // RequireComponent keeps an AutoGridLayout on this object, so the lookup finds one and
            // is cached after the first call.
            if (c_autoGridLayout == null)
            {
                c_autoGridLayout = GetComponent<AutoGridLayout>();
            }
            return c_autoGridLayout;
        }
    }
}
