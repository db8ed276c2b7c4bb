/*
 * One search-result row. UpdateData stores the DTO, loads an avatar sprite from Resources by the
 * character's model name and shows the player name. The add button then reports that stored DTO
 * through OnAddButtonClick.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PlayerSearchEntity : MonoBehaviour
{
    [SerializeField] Image m_avatarImage;
    [SerializeField] TextMeshProUGUI m_textMesh;
    [SerializeField] Button m_addButton;

    SearchCharacterDTO m_searchEntity;

    public System.Action<SearchCharacterDTO> OnAddButtonClick;

    private void Awake()
    {
        m_addButton.onClick.AddListener(OnAddButtonClickHandler);
    }

    private void OnAddButtonClickHandler()
    {
        // Passes the DTO most recently given to UpdateData.
        OnAddButtonClick?.Invoke(m_searchEntity);
    }

    public void UpdateData(SearchCharacterDTO data)
    {
        m_searchEntity = data;
        if (m_avatarImage != null)
        {
            // If no sprite exists at that path, Resources.Load returns null and the image shows no
            // sprite.
            m_avatarImage.sprite = Resources.Load<Sprite>("Images/Characters/" + data.characterDTO.modelName);
        }
        m_textMesh?.SetText(data.playerName);
    }
}
