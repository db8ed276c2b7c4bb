/*
 * Reads a skill list whose first element is an asset name and whose remaining elements are skill
 * rows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ComSkillListDTO : IComDTO
{
    public string Asset = "";
    public List<SkillInitDTO> skillsInitData = new List<SkillInitDTO>();

    public void Update(ArrayList arrayList)
    {
        skillsInitData.Clear();
        Asset = (string)arrayList[0];
        Logger.Log("***********************************************************" + Asset + ", size:" + arrayList.Count);
        // Starting at 1 skips the asset name. Each skill gets index i - 1, so a four-element
        // payload yields skills 0, 1 and 2.
        for (int i = 1; i < arrayList.Count; ++i)
        {
            var row = arrayList[i] as ArrayList;

            skillsInitData.Add(new SkillInitDTO(i - 1, row));
        }
    }
}
