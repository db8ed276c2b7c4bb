/*
 * Turns a list of character payloads into CharacterDTO entries. It also keeps the raw list so that
 * an independent copy can be rebuilt from it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class ComAvatarShowDTO : IComDTO
{
    private StringBuilder stringBuilder = new StringBuilder();
    private ArrayList receivedArrayList;
    public string avatarName = string.Empty;
    public List<CharacterDTO> characters = new List<CharacterDTO>();

    /// <summary>
    /// Every element must itself be an ArrayList in CharacterDTO's layout. avatarName takes the
    /// first character's model name, and keeps its previous value when the list is empty.
    /// </summary>
    public void Update(ArrayList arrayList)
    {
        this.characters.Clear();
        this.receivedArrayList = arrayList;
        for (int i = 0; i < arrayList.Count; i++)
        {
            this.characters.Add(new CharacterDTO((ArrayList)arrayList[i]));
        }
        if (characters.Count > 0)
        {
            this.avatarName = characters[0].modelName;
        }

    }

    /// <summary>
    /// Re-parses the stored payload instead of copying the parsed characters. It needs an earlier
    /// Update, because a null stored list makes Update throw.
    /// </summary>
    public ComAvatarShowDTO Clone()
    {
        ComAvatarShowDTO clone = new ComAvatarShowDTO();
        clone.Update(this.receivedArrayList);
        return clone;
    }

    public override string ToString()
    {
        // One builder is reused across calls, so it is cleared first.
        stringBuilder.Clear();
        for (int i = 0; i < characters.Count; i++)
        {
            stringBuilder.AppendLine(this.characters[i].ToString());

        }

        return stringBuilder.ToString();
    }
}
