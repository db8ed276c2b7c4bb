/*
 * Shows download progress on a slider and keeps a running average of download speed in kilobytes
 * per second. UpdateData is called repeatedly with cumulative byte counts. The time and byte count
 * from the previous call are kept so that each call can compute one speed sample.
 */
using Stores;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LoadingIndicator : MonoBehaviour {
    private float m_lastTime;
    private float m_lastDownloaded;
    private float m_delta;
    private AverageFloat averagespeed = new AverageFloat(5);

    [SerializeField]
    private Slider m_slider;

    [SerializeField]
    private TextMeshProUGUI m_textMesh;

    private int avgSpeed;

    private int _fileSize;
    ByteSizeLib.ByteSize fileSize;
    private int _downloadedBytes;
    ByteSizeLib.ByteSize currentDonloadedSize;

    public bool active {
        set { gameObject.SetActive(value); }
    }

    /// <summary>
    /// These setters convert only when the value changes, keeping the ByteSize copies in step with
    /// the raw counts.
    /// </summary>
    protected int fileSizeBytes {
        set {
            if (_fileSize != value) {
                _fileSize = value;
                fileSize = ByteSizeLib.ByteSize.FromBytes(value);
            }
        }
    }

    protected int downloadedBytes {
        set {
            if (_downloadedBytes != value) {
                _downloadedBytes = value;
                currentDonloadedSize = ByteSizeLib.ByteSize.FromBytes(value);
            }
        }
    }

    public void UpdateData(string assetName, float percent, int bytesDownloaded, int allBytes) {
        fileSizeBytes = allBytes;
        downloadedBytes = bytesDownloaded;
        if (m_slider != null) {
            m_slider.value = percent;
        }

        // Speed is sampled only while byte counts are known and progress is below 1.
        if (allBytes > 0 && bytesDownloaded > 0 && percent < 1) {
            m_delta = Time.time - m_lastTime;
            CalculteDownloadSpeed(m_delta, bytesDownloaded - m_lastDownloaded);
            m_lastDownloaded = bytesDownloaded;
            m_lastTime = Time.time;

            if (m_textMesh != null && averagespeed.average > 0) {
                if (averagespeed.average > 0) {
                    m_textMesh.text = GameData.TranslateIT("Loading");
                }
            }
        }
    }

    private void CalculteDownloadSpeed(float deltatime, float bytesSinceLastSample) {
        var downloadDelta = ByteSizeLib.ByteSize.FromBytes(bytesSinceLastSample);
        // Example: 512000 bytes in 0.5 seconds is 500 KB divided by 0.5, giving a sample of 1000
        // that is added to averagespeed.
        averagespeed.AddData((float) (downloadDelta.KiloBytes / deltatime));
    }
}
