/*
 * Passes each payload to one EffectDTO, which is created with this object and reused on every
 * Update.
 */
using System.Collections;
using UnityEngine;

public class ComEffectDTO : IComDTO
{
    public EffectDTO effect = new EffectDTO();

    public void Update(ArrayList arrayList)
    {
        effect.UpdateData(arrayList);
    }
}
