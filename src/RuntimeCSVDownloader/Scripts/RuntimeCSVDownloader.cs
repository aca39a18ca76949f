using System;
using System.Collections;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// Downloads the worksheets of the level-design sheet as CSV.
/// The sheet server's address is the environment variable VALRAFEN_SHEET_URL (default http://127.0.0.1:8765/);
/// a worksheet is fetched from {address}{Name}.csv?gid={Gid}.
/// </summary>
public class RuntimeCSVDownloader : MonoBehaviour
{
    public const string AddressVariable = "VALRAFEN_SHEET_URL";
    public const string AddressDefault = "http://127.0.0.1:8765/";

    /// <summary>
    /// The worksheets to download.
    /// </summary>
    public Worksheet[] Worksheets = { new Worksheet("Waves", 0) };

    public event GameEvent<float> OnProgress;
    public event GameEvent<string, string> OnDownloaded;
    public event GameEvent<string> OnError;
    public event GameEvent OnEnded;

    private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

    public bool IsDownloading { get; private set; }

    public static string Address
    {
        get
        {
            string address = Environment.GetEnvironmentVariable(AddressVariable);
            if (string.IsNullOrEmpty(address))
            {
                return AddressDefault;
            }
            return address.EndsWith("/") ? address : address + "/";
        }
    }

    public void DownloadWorksheets()
    {
        if (IsDownloading)
        {
            return;
        }
        IsDownloading = true;
        StartCoroutine(Download());
    }

    private IEnumerator Download()
    {
        if (OnProgress != null) OnProgress(0f);

        for (int i = 0; i < Worksheets.Length; i++)
        {
            Worksheet sheet = Worksheets[i];
            string url = string.Format("{0}{1}.csv?gid={2}", Address, Uri.EscapeDataString(sheet.Name), sheet.Gid);

            // The request runs in the background; each frame waits for it up to a frame's real length.
            Task<string> task = client.GetStringAsync(url);
            while (!Task.WhenAny(task).Wait((int)(Time.unscaledDeltaTime * 1000)))
            {
                yield return null;
            }

            if (task.IsCompletedSuccessfully)
            {
                if (OnDownloaded != null) OnDownloaded(sheet.Name, task.Result);
            }
            else
            {
                string msg = task.Exception != null ? task.Exception.GetBaseException().Message : "cancelled";
                if (OnError != null) OnError(string.Format("{0}: {1}", sheet.Name, msg));
            }

            if (OnProgress != null) OnProgress((i + 1) / (float)Worksheets.Length);
        }

        IsDownloading = false;
        if (OnEnded != null) OnEnded();
    }

    private void OnDisable()
    {
        IsDownloading = false;
    }
}
