/*
 * One message record: id, read flag, title, sender, receiver, body and receive time.
 */
using System;

public class MessageDTO
{
    public string id;
    public bool hasBeenRead;
    public string title;
    public string sender;
    public string receiver;
    public string content;
    public DateTime receivedDate;
}
