/*
 * Keeps one TCP connection to a server and carries framed messages both ways. ConnectToServer
 * opens the socket, then starts a receive thread, the worker threads and a once-a-second ping
 * thread, all of which loop while _isActive is true. The receive thread reads raw chunks, and
 * DelegateBB cuts them into frames of a 2-byte id, a 2-byte length and a payload. Each frame is
 * decoded into a GE and added to _Queue, alongside the workers built in InitWorkers, each of which
 * is handed this client. Send encodes a GE and writes it under a lock, and Disconnect clears
 * _isActive, ending those loops.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;


public class uThoreClient
{
	public ServerType type = ServerType.NONE;
	public bool isConnected = false;

	TcpClient tcpClient;
	NetworkStream stream;

	public String HOST;
	public int PORT;

	/// <summary>
	/// Static, so the value passed to the latest constructor sets the worker count for every
	/// instance.
	/// </summary>
	private static int _num_threads = 2;
	public static int ThreadSleeping = 1;

	private Thread receiveThread;
	private bool _isActive = false;


	private List<Thread> _ThreadPool;
	private List<JalveviaClientWorker> _JalveviaClientWorkerPool;

	/// <summary>
	/// No capacity is given, so this FIFO is unbounded and Add never blocks.
	/// </summary>
	public BlockingCollection<GE> _Queue;

	public uThoreClient(int numThreads)
	{
		_num_threads = numThreads;

		this._Queue = new BlockingCollection<GE>(new ConcurrentQueue<GE>());


		this._ThreadPool = new List<Thread>();
		this._JalveviaClientWorkerPool = new List<JalveviaClientWorker>();

        GE.init();
	}
	public void SendPing()
	{
		while (_isActive)
		{
			var com = "Ping";

			var al = new ArrayList();

			al.Add(type);
			// ToFileTime gives local time as 100-nanosecond ticks since 1601, so each ping carries
			// its send time.
			al.Add(DateTime.Now.ToFileTime());

			Send(com,al);

			Thread.Sleep(1000);
		}
	}
	public void Connect(String host, int port)
	{
		
        HOST = host;
		PORT = port;

        this.ConnectToServer();
	}

	public void ConnectToServer()
	{
		try
		{
			// Closing any previous client first lets this method be called again to reconnect.
			if (tcpClient != null)
			{
				tcpClient.Close();
			}

			tcpClient = new TcpClient();


			tcpClient.SendTimeout = 5000;
			tcpClient.ReceiveTimeout = 5000;

			tcpClient.Connect(HOST, PORT);

			isConnected = tcpClient.Connected;
		}
		catch (Exception e)
		{
			e.Data.Clear();
			isConnected = false;

            Error(this, EventArgs.Empty);
		}
		

		if (isConnected)
		{
			tcpClient.NoDelay = true;
			// 1024 * 500 is 512,000 bytes.
			tcpClient.ReceiveBufferSize = 1024 * 500;
			tcpClient.SendTimeout = 5000;
			tcpClient.ReceiveTimeout = 5000;



			stream = tcpClient.GetStream();


			_isActive = true;

			receiveThread = new Thread(new ThreadStart(ReceiveData));
			receiveThread.Start();

			while (!receiveThread.IsAlive);

            // The receive thread is running before the workers start and before Connected fires.
            InitWorkers();

			Connected(this, EventArgs.Empty);


			(new Thread(new ThreadStart(SendPing))).Start();
		}
		else
		{
		    ConnectionError (this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// Holds the bytes of an incomplete frame between reads; DelegateBB puts them in front of the
	/// next chunk.
	/// </summary>
	private byte[] TempByte = new byte[0];

	public Hashtable TEMP = new Hashtable();
	public Hashtable hmMsg = new Hashtable();

	public event EventHandler Connected;
	public event EventHandler ConnectionError;
	public event EventHandler Disconnected;
	public event EventHandler Error;

	public void Disconnect()
	{
		if (tcpClient != null)
		{
			tcpClient.Close();

			isConnected = tcpClient.Connected;
		}
		// Ends the ping thread and the workers; the next connect starts new ones.
		_isActive = false;

        // Without a Unity dispatcher the Disconnected event is not raised at all.
        if (!UnityToolbag.Dispatcher.exists)
            return;

        UnityToolbag.Dispatcher.InvokeAsync(() => {

            Logger.Log("Disconnect()");

            Disconnected(this, EventArgs.Empty);

        });
    }

	public void Send(string com, ArrayList al)
	{


		// Nothing is sent before a connection; a dead socket or a failed write becomes a
		// Disconnect.
		if (!isConnected)
			return;

		if (!tcpClient.Connected || !stream.CanWrite)
		{
			Disconnect();
			return;
		}

		try{
			var pid = GE.com2pid(com);

			var ge = new GE(pid, al);

			var bytes = ge.BB;

			// The ping thread and the other senders write one whole frame at a time.
			lock (this)
			{
				stream.Write(bytes, 0, bytes.Length);
				stream.Flush();
			}
		}
		catch(Exception){
            Disconnect();
		}
	}

	/// <summary>
	/// Null arguments are skipped, so later values shift down: Send("X", 1, null, 3) sends the list
	/// [1, 3].
	/// </summary>
	public void Send(string com, object v1 = null, object v2 = null, object v3 = null, object v4 = null, object v5 = null)
	{
		var al = new ArrayList();

		if (v1 != null)
			al.Add(v1);

		if (v2 != null)
			al.Add(v2);

		if (v3 != null)
			al.Add(v3);

		if (v4 != null)
			al.Add(v4);

		if (v5 != null)
			al.Add(v5);

		Send(com,al);
	}


	public void InitWorkers()
	{
		this._ThreadPool = new List<Thread>();

		// Worker indexes run from 1 to _num_threads inclusive.
		for (int i = 1; i <= _num_threads; i++)
		{
			var worker = new JalveviaClientWorker(this,i);
			var t = new Thread(worker.Proccess);
			t.Start();

			this._ThreadPool.Add(t);
			this._JalveviaClientWorkerPool.Add(worker);

			while (!t.IsAlive) ;
		}
	}

	public void Quit()
	{
		this.Log("Try Quit");

		_isActive = false;

		this.Disconnect();

		this.Log("Quit");
	}

	// Receive data from the Host. 
	public void ReceiveData()
	{
		// Read errors are swallowed, and polling continues until the client is inactive or
		// disconnected.
		while (_isActive && isConnected)
		{
			try
			{
				if (stream.DataAvailable && stream.CanRead)
				{
					byte[] buffer = new byte[51200];

					var bytesRead = 0;


					// One read may hold part of a frame or several frames; DelegateBB reassembles
					// them.
					bytesRead = stream.Read(buffer, 0, buffer.Length);

					var data = new byte[bytesRead];
					Array.Copy(buffer, 0, data, 0, bytesRead);


					this.DelegateBB(data);
				}
				else
				{
					Thread.Sleep(ThreadSleeping);
				}
			}
			catch (Exception e)
			{
				e.Data.Clear();
			}
		}

	}

	private void DelegateBB(byte[] bytes)
	{
		try
		{
			var temp = new byte[TempByte.Length + bytes.Length];

			if (TempByte.Length != 0)
				Array.Copy(TempByte, 0, temp, 0, TempByte.Length);

			Array.Copy(bytes, 0, temp, TempByte.Length, bytes.Length);

			TempByte = new byte[0];

			// Fewer than 4 bytes cannot hold the header, so they wait in TempByte.
			if (temp.Length < 4)
			{
				TempByte = temp;
				return;
			}

			var id2b = new byte[2];
			Array.Copy(temp, 0, id2b, 0, 2);

			var datalength2b = new byte[2];
			Array.Copy(temp, 2, datalength2b, 0, 2);

			// Header fields arrive big-endian, so on little-endian machines they are reversed
			// before conversion.
			if (BitConverter.IsLittleEndian)
			{
				id2b = GE.ReverseBytes(id2b);
				datalength2b = GE.ReverseBytes(datalength2b);
			}

			var id = BitConverter.ToInt16(id2b, 0);
			// The length is unsigned, as the sender writes it.
			var datalength = BitConverter.ToUInt16(datalength2b, 0);

			// Example: 10 bytes with a length field of 4 make one 8-byte frame, and the 2 extra
			// bytes recurse, fall below 4 and stay in TempByte.
			if (temp.Length < 4 + datalength)
			{
				TempByte = temp;
				return;
			}

			var dataBB = new byte[datalength];

			Array.Copy(temp, 4, dataBB, 0, datalength);


			// A frame that fails to decode is dropped alone; the frames after it are still read.
			try
			{
				var ge = new GE(id, dataBB);

				this.delegateGE(ge);
			}
			catch (Exception e)
			{
				this.Log(e.ToString());
			}


			if (temp.Length > 4 + datalength)
			{
				var RemainingByte = new byte[temp.Length - 4 - datalength];
				Array.Copy(temp, 4 + datalength, RemainingByte, 0, temp.Length - 4 - datalength);

				// Each further frame in the same chunk takes one more recursive call.
				DelegateBB(RemainingByte);
			}
		}
		catch (Exception e)
		{
			e.Data.Clear();
		}
	}

	public bool isActive()
	{
		return _isActive;
	}

	/// <summary>
	/// Runs on the receive thread.
	/// </summary>
	public void delegateGE(GE ge)
	{
		this._Queue.Add(ge);
	}

	/// <summary>
	/// The message is written on the Unity main thread and is dropped when no dispatcher exists.
	/// </summary>
	public void Log(string s)
	{
        if (!UnityToolbag.Dispatcher.exists)
            return;

        UnityToolbag.Dispatcher.InvokeAsync(() => {
            UnityEngine.Debug.Log(s);
        });
	}


    public int MsgRecived = 0;

    public bool isChildServer;
}
