/*
 * Holds the registration reply [registered, token]. A null payload leaves the earlier values
 * unchanged.
 */
using System.Collections;

public class ComRegisterDTO : IComDTO
{
    public bool registered;
    public string token;

    public void Update(ArrayList arrayList)
    {
        if (arrayList != null)
        {
            this.registered = (bool)arrayList[0];
            this.token = (string)arrayList[1];
        }
    }
}
