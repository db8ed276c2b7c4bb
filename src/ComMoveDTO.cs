/*
 * Decodes a batch of movement rows into PositionDTO entries taken from a pool that only grows, so
 * updates reuse slots instead of allocating. Update clears positions and grows the pool if the
 * batch is larger. It then fills one pool slot per row, in row order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ComMoveDTO : IComDTO
{
    private int wid;
    private short state;
    private float x;
    private float y;
    private float z;
    private short rotation;
    private float time;
    private List<PositionDTO> positionPool = new List<PositionDTO>();
    public List<PositionDTO> positions = new List<PositionDTO>();

    public void Update(ArrayList arrayList)
    {
        positions.Clear();

        int size = arrayList.Count;
        // Grow only adds slots, so a smaller batch leaves the pool unchanged. After 5 rows and
        // then 3 rows, the pool holds 5 entries and positions holds 3.
        if (size != positionPool.Count)
        {
            Grow(size);
        }

        for (int i = 0; i < size; ++i)
        {
            // Row layout is [wid, x, y, z, rotation, state], boxed as int, three floats and two
            // shorts.
            var row = (ArrayList)arrayList[i];

            wid = (int)row[0];
            x = (float)row[1];
            y = (float)row[2];
            z = (float)row[3];
            rotation = (short)row[4];
            state = (short)row[5];


            var positionDTO = positionPool[i];
            positionDTO.SetData(wid, x, y, z, rotation, state);
            positions.Add(positionDTO);
        }
    }

    private void Grow(int size)
    {
        var addingSize = size - positionPool.Count;
        if (addingSize > 0)
        {
            for (int i = 0; i < addingSize; ++i)
            {
                positionPool.Add(new PositionDTO());
            }
        }
    }
}
