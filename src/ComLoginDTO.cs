/*
 * Holds the login reply: user id, token, nickname and selected model name.
 */
using System.Collections;

[System.Serializable]
public class ComLoginDTO : IComDTO
{
    public int uid;
    public string token;
    public string nick;
    public string selectdModel;

    public void Update(ArrayList arrayList)
    {
        // A null payload leaves earlier values in place. Element 0 is never read; the fields come
        // from indices 1 to 4.
        if (arrayList != null)
        {
            this.uid = (int)arrayList[1];
            this.token = (string)arrayList[2];
            this.nick = (string)arrayList[3];
            this.selectdModel = (string)arrayList[4];
        }
    }

    public override string ToString()
    {
        return "uid: " + uid.ToString() +
            " | token: " + token +
            " | nick: " + nick +
            " | selectdModel: " + selectdModel;
    }
}
