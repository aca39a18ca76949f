using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The CsvTest scene: ScreenCsvDownloader, opened by Download. The sheet server runs on the folder VALRAFEN_SHEETS if set.
/// </summary>
public static class CsvTestScene
{
    public static void Build()
    {
        string sheets = Environment.GetEnvironmentVariable("VALRAFEN_SHEETS");
        if (!string.IsNullOrEmpty(sheets))
        {
            SheetServer.Start(sheets, new Uri(RuntimeCSVDownloader.Address).Port);
        }

        Transform canvas = global::Build.Go("Canvas", null, typeof(RectTransform), typeof(Canvas)).transform;
        ScrMgrCsvTest mgr = global::Build.Add<ScrMgrCsvTest>("ScrMgrCsvTest", null);
        RuntimeCSVDownloader downloader = global::Build.Add<RuntimeCSVDownloader>("Downloader", null);
        GameObject screen = global::Build.Go("ScrCsvDownloader", canvas, typeof(RectTransform));
        ScreenCsvDownloader scr = global::Build.Set(screen.AddComponent<ScreenCsvDownloader>(),
            "downloaderRef", downloader,
            "LabelLog", Label("Log", screen.transform),
            "LabelProgress", Label("Progress", screen.transform),
            "ButClose", global::Build.Button("Close", screen.transform),
            "Spinner", global::Build.Add<Rotation>("Spinner", screen.transform));
        screen.SetActive(false);
        global::Build.Button("Download", canvas, () => mgr.Push(scr));
    }

    private static Text Label(string name, Transform parent)
    {
        return global::Build.Go(name, parent, typeof(RectTransform)).AddComponent<Text>();
    }
}
