/*
 * Holds the server's reply to an avatar switch. Update reads [modelName, status], with status as a
 * boxed bool.
 */
using System.Collections;

public struct ComAvatarSwitchDTO : IComDTO
{
    public string modelName;
    public bool status;

    public void Update(ArrayList arrayList)
    {
        this.modelName = (string)arrayList[0];
        this.status = (bool)arrayList[1];
    }

    public override string ToString()
    {
        return "modelName: " + modelName + " | status: " + status.ToString();
    }
}
