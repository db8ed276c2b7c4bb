/*
 * Base class whose virtual Execute and Log both do nothing here.
 */
using uThore.NetSockets.Client;
using System.Collections;

public class COM
{
	// Override this
	public virtual void Execute(uThoreClient uTC, ArrayList data)
	{
	}

	public void Log(object o)
	{
	}
}
