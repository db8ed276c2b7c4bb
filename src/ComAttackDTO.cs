/*
 * Wraps an attack message; each Update builds a fresh AttackedDataDTO from the whole payload.
 */
using System.Collections;
using UnityEngine;

public class ComAttackDTO : IComDTO
{
    public AttackedDataDTO attackedData;

    public void Update(ArrayList arrayList)
    {
        attackedData = new AttackedDataDTO(arrayList);
    }
}
