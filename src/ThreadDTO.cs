/*
 * A message thread's header: id, read flag, title and receive time.
 */
using System;

public class ThreadDTO
{
    public string id;
    public bool hasBeenRead;
    public string title;
    public DateTime receivedDate;
}
