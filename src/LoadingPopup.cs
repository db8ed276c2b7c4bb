using TMPro;
using Talteno.UI;

/// <summary>
/// Shows which bundle is loading; its LoadingIndicator shows how far the loading is.
/// </summary>
public class LoadingPopup : UIOpenableElement
{
    public TextMeshProUGUI assetNameText;
    public LoadingIndicator loadingIndicator;

    public void UpdateData(LoadingAssetData data)
    {
        assetNameText.text = data.asstName;
        loadingIndicator.UpdateData(data.asstName, data.percent, data.bytesLoaded, data.allBytes);
    }
}
