/*
 * Holds the server's reply to an avatar purchase. Update reads [id, status], where status must be
 * a boxed bool.
 */
using System.Collections;

public struct ComAvatarBuyDTO : IComDTO
{
    public string id;
    public bool status;

    public void Update(ArrayList arrayList)
    {
        this.id = (string)arrayList[0];
        this.status = (bool)arrayList[1];
    }

    public override string ToString()
    {
        return "modelName: " + id + " | status: " + status.ToString();
    }
}
