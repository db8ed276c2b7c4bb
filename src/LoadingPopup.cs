using TMPro;
using Talteno.UI;

/// <summary>
/// Shows which bundle is loading and how far the loading is.
/// </summary>
public class LoadingPopup : UIOpenableElement
{
    public TextMeshProUGUI assetNameText;
    public TextMeshProUGUI progressText;

    /// <summary>
    /// Bundle 3 of 12 shows "3/12 (25%)".
    /// </summary>
    public void UpdateData(LoadingAssetData data)
    {
        assetNameText.text = data.asstName;
        progressText.text = data.bytesLoaded + "/" + data.allBytes + " (" + (int)(data.percent * 100) + "%)";
    }
}
