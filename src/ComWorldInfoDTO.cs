/*
 * Refreshes the list of character objects in the world. It reuses pooled
 * WorldCharacterObjectInfoDTO slots, and each slot parses its own row through SetData.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ComWorldInfoDTO : IComDTO
{
    private List<WorldCharacterObjectInfoDTO> worldObjectsPool = new List<WorldCharacterObjectInfoDTO>();
    public List<WorldCharacterObjectInfoDTO> worldObjects = new List<WorldCharacterObjectInfoDTO>();

    public void Update(ArrayList arrayList)
    {
        worldObjects.Clear();

        int size = arrayList.Count;
        // The pool grows to the largest batch seen and never shrinks. A batch of 4 after one of 6
        // fills slots 0 to 3 and leaves slots 4 and 5 out of worldObjects.
        if (size != worldObjectsPool.Count)
        {
            Grow(size);
        }

        for(int i = 0; i < size; ++i)
        {
            var row = (ArrayList)arrayList[i];

            var worldCharacterObjectInfo = worldObjectsPool[i];
            worldCharacterObjectInfo.SetData(row);
            worldObjects.Add(worldCharacterObjectInfo);
        }
    }

    private void Grow(int size)
    {
        var addingSize = size - worldObjectsPool.Count;
        if (addingSize > 0)
        {
            for (int i = 0; i < addingSize; ++i)
            {
                worldObjectsPool.Add(new WorldCharacterObjectInfoDTO());
            }
        }
    }
}
