/*
 * Unity component that sends a PingCommand to one server every pingSendTime seconds while it is
 * connected and records when it was sent. On the next ComEventSystem ping event it shows the
 * elapsed milliseconds in PingText and colors the text and Wi-Fi icon by threshold.
 */
using System.Collections;
using Talteno.Development.SDK.Connectors.Implementations;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
public class PingSender : MonoBehaviour
{
    #region Field Declarations
    public ServerType serverType;
    [Tooltip("Time to send ping in seconds.")]
    public float pingSendTime = 10f;

    public TextMeshProUGUI PingText;
    public Image WifiIcon;
    public Color HighCol = new Color32(13, 13, 13, 230);
    public Color MediumCol = new Color32(13, 13, 13, 230);
    public Color LowCol = new Color32(13, 13, 13, 230);

    public float sentTime;
	private PingCommand _pingCommand;
	public PingCommand pingCommand
	{
		get
		{
			if (_pingCommand == null)
			{
				_pingCommand = new PingCommand();
			}
			return _pingCommand;
		}
	}

	private WaitForSeconds _waitTime;
	public WaitForSeconds waitTime
	{
		get
		{
			if (_waitTime == null)
			{
				// Created once, so changing pingSendTime after the first read no longer affects
				// the interval.
				_waitTime = new WaitForSeconds(pingSendTime);
			}
			return _waitTime;
		}
	}
    #endregion
	#region MonoBehaviour Implementations

	void Start()
    {
        StartCoroutine(SendPing());
        ComEventSystem.OnPing += OnPing;
    }

    void OnDestroy()
    {
        ComEventSystem.OnPing -= OnPing;
    }
    #endregion

    private IEnumerator SendPing()
	{
		while (true)
		{
			yield return waitTime;
			if (NetworkClientManager.Instance.servers[serverType].connected)
			{
				NetworkClientManager.Instance.SendCommandServer(serverType, pingCommand);
				sentTime = Time.time;
			}
		}
	}

	private void OnPing(ComPingDTO comPing)
    {
		// A sentTime of 0 means no ping is outstanding, so a reply with no matching send, or a
		// second reply, is ignored.
		if (sentTime == 0) return;
		float ping = Time.time - sentTime;
		ping *= 1000;
		sentTime = 0;

		PingText.text = ping.ToString("F0") + "ms";
		
		Color32 selectedColor = LowCol;
		// Above 160 ms uses HighCol, above 70 up to 160 uses MediumCol, otherwise LowCol; 0.095 s
		// elapsed gives 95 ms and MediumCol.
		if (ping > 160)
		{
			selectedColor = HighCol;
		}
		else if (ping > 70)
		{
			selectedColor = MediumCol;
		}
		PingText.color = selectedColor;
		WifiIcon.color = selectedColor;
    }
}
