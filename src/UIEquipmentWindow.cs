/*
 * Switches between the category panels found among its children. OpenCategory looks up the panel
 * for a category and assigns it to currentOpenedCategoryWindow, whose setter closes the previous
 * panel before opening the new one, so one stays open at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Talteno.UI;

public class UIEquipmentWindow : UIOpenableElement
{
    UIEquipCategoryWindow _currentOpenedCategory;
    UIEquipCategoryWindow _currentOpenedCategoryWindow;
    UIEquipCategoryWindow[] _equipCategories;

    public UIEquipCategoryWindow currentOpenedCategoryWindow
    {
        get
        {
            return _currentOpenedCategoryWindow;
        }
        set
        {
            // Both Close and Open are called with false. The assigned value must not be null,
            // because Open is called on it.
            if (_currentOpenedCategoryWindow != null)
            {
                _currentOpenedCategoryWindow.Close(false);
            }
            _currentOpenedCategoryWindow = value;
            _currentOpenedCategoryWindow.Open(false);
        }
    }

    public UIEquipCategoryWindow[] equipCategories
    {
        get
        {
            // Collected once on first use, so panels added as children later are not picked up.
            if (_equipCategories == null)
            {
                _equipCategories = GetComponentsInChildren<UIEquipCategoryWindow>();
            }
            return _equipCategories;
        }
    }


    void OpenCategory(EquipmentCategory category)
    {
        currentOpenedCategoryWindow = FindCategoryWindow(category);
    }

    UIEquipCategoryWindow FindCategoryWindow(EquipmentCategory category)
    {
        for (int i = 0; i < equipCategories.Length; ++i)
        {
            // Returns the first panel whose category matches, or null if none does.
            if (equipCategories[i].category == category)
            {
                return equipCategories[i];
            }
        }
        return null;
    }
}
