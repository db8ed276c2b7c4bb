/*
 * Keeps a list of card records and a map from each of four skill slots to the card id it holds,
 * where Inventory means the card is in no slot. Initialize fills both from DebugDataProvider,
 * slots first, and then raises OnCardDTOInfoReceived. Slot lookups index the dictionary directly,
 * so InitSlots must have run and supplied every Skill1–Skill4 key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CardDataModel : IInitializable
{
  List<CardDTO> _cardDTOs;
  Dictionary<SlotCategory, string> _slotsContainingCards;
  public CardDTO[] cards => _cardDTOs == null ? null : _cardDTOs.ToArray();
  public bool slotInitialized => _slotsContainingCards != null;
  public bool cardsInitialized => _cardDTOs != null;

  public Action<CardDTO[]> OnCardDTOInfoReceived;

  public IEnumerator Initialize(ComInitDTO comInit)
  {
    InitSlots(DebugDataProvider.FakeSlotsDTOs());
    InitCards(DebugDataProvider.FakeCardsDTOs());
    yield return true;
  }

  void InitSlots(SlotDTO[] slotsDTOs)
  {
    // Add throws on a repeated slot category, so each category may appear only once in the input.
    _slotsContainingCards = new Dictionary<SlotCategory, string>();
    for (int i = 0; i < slotsDTOs.Length; i++)
    {
      _slotsContainingCards.Add(slotsDTOs[i].slotCategory, slotsDTOs[i].cardID);
    }
  }

  void InitCards(CardDTO[] cardDTOs)
  {
    _cardDTOs = new List<CardDTO>();
    _cardDTOs.AddRange(cardDTOs);
    // Only handlers attached before Initialize runs receive this copy of the list.
    OnCardDTOInfoReceived?.Invoke(_cardDTOs.ToArray());
  }

  public SlotCategory GetSlotContainingCard(CardDTO card) => GetSlotContainingCard(card.id);

  /// <summary>
  /// Checks Skill1 to Skill4 in that order, so the first slot holding the id wins. A missing skill
  /// key throws KeyNotFoundException, and an id found in no slot gives Inventory.
  /// </summary>
  public SlotCategory GetSlotContainingCard(string id)
  {
    if (_slotsContainingCards[SlotCategory.Skill1] == id) return SlotCategory.Skill1;
    if (_slotsContainingCards[SlotCategory.Skill2] == id) return SlotCategory.Skill2;
    if (_slotsContainingCards[SlotCategory.Skill3] == id) return SlotCategory.Skill3;
    if (_slotsContainingCards[SlotCategory.Skill4] == id) return SlotCategory.Skill4;
    return SlotCategory.Inventory;
  }

  public string GetSlotCardID(SlotCategory slotCategory)
  {
    if(slotCategory == SlotCategory.Inventory)
    {
      // Inventory holds no single card id, so it maps to an empty string.
      return "";
    }
    return _slotsContainingCards[slotCategory];
  }

  public void SetSlotCardID(SlotCategory slotCategory, string cardID)
  {
    Logger.Log(slotCategory, cardID);
    if (slotCategory == SlotCategory.Inventory)
    {
      return;
    }
    _slotsContainingCards[slotCategory] = cardID;
  }

  public void RemoveIdFromSlot(string id)
  {
    SlotCategory slot = GetSlotContainingCard(id);
    if(slot == SlotCategory.Inventory)
    {
      return;
    }
    // Clears only the first matching slot, after which this id no longer matches that slot.
    _slotsContainingCards[slot] = string.Empty;
  }

  public string SetSlotCardIDAndGetPrevID(CardDTO cardDTO, SlotCategory slotCategory)
  {
    if (slotCategory != SlotCategory.Inventory)
    {
      // Read before overwriting so the displaced id can be returned: if Skill2 held "a", placing
      // "b" returns "a".
      string prevQueuedCardID = _slotsContainingCards[slotCategory];
      SetSlotCardID(slotCategory, cardDTO.id);
      return prevQueuedCardID;
    }
    else
    {
      return "";
    }
  }
}
