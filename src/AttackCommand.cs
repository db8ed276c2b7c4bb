using System.Collections;
using System.Text;
using UnityEngine;

public class AttackCommand : INetworkCommand
{
    private ArrayList _attackList = new ArrayList();

    /// <summary>
    /// Clears and refills one reused list in a fixed order: index, x, y, then the wids to attack.
    /// Earlier results of ToArrayList change with it.
    /// </summary>
    public void UpdateData(short inputIndex, Vector2 inputAxis, params short[] widsToAttack)
    {
        _attackList.Clear();

        _attackList.Add(inputIndex);
        _attackList.Add(inputAxis.x);
        _attackList.Add(inputAxis.y);
        foreach (short wid in widsToAttack)
        {
            _attackList.Add(wid);
        }
    }

    public NetworkCommandType commandType => NetworkCommandType.Attack;

    public ArrayList ToArrayList()
    {
        return _attackList;
    }

    /// <summary>
    /// Joins the values with a trailing separator. For example, 3, 0.5 and -1 give "3|0.5|-1|".
    /// </summary>
    public override string ToString()
    {
        var stringBuilder = new StringBuilder();

        for (int i = 0; i < _attackList.Count; i++)
        {
            stringBuilder.Append(_attackList[i]);
            stringBuilder.Append("|");
        }

        return stringBuilder.ToString();
    }
}
