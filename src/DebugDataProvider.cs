/*
 * Builds fake slot and card arrays for testing and holds a shared DebugMessageThreadData instance.
 */
using Bogus;

public static class DebugDataProvider
{ 
    public static SlotDTO[] FakeSlotsDTOs()
    {
        // One slot for each SlotCategory value from 0 to 3; only slot 1 gets a card id, "1".
        SlotDTO[] slots = new SlotDTO[4];

        for (int i = 0; i < 4; i++)
        {
            slots[i] = new SlotDTO();
            slots[i].slotCategory = (SlotCategory)i;
        }

        slots[1].cardID = "1";
        return slots;
    }

    public static CardDTO[] FakeCardsDTOs()
    {
        int length = 24;
        CardDTO[] cardDTOs = new CardDTO[length];
        for (int i = 0; i < length; i++)
        {
            // Card i gets id i, i % 5 and category i % 4, so card 7 gets 2 and category 3; the
            // integer Random.Range excludes 3, so quality is one of the first three values.
            cardDTOs[i] = new CardDTO(i.ToString(), "card " + i, "karta zajebistości, ęóąśłżźćń.", i % 5, 5, (CardQuality)UnityEngine.Random.Range(0, 3), (SlotCategory)(i % 4));
        }
        return cardDTOs;
        
    }

    public static DebugMessageThreadData debugMessageThreadData = new DebugMessageThreadData();
}
