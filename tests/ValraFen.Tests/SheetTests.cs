using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VoxelBusters.RuntimeSerialization;
using Xunit;

public class SheetTests : EngineTest
{
    // Downloads in the CsvTest scene from a server on a free port serving the folder (none if null).
    private static string Download(string folder)
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Environment.SetEnvironmentVariable(RuntimeCSVDownloader.AddressVariable, "http://127.0.0.1:" + port + "/");
        if (folder != null)
        {
            SheetServer.Start(folder, port);
        }
        try
        {
            Host.RegisterScenes();
            SceneManager.LoadScene(Scenes.CsvTest);
            EngineLoop.Step();
            Host.Execute("click Canvas/Download");
            Button close = Host.Find("Canvas/ScrCsvDownloader/Close").GetComponent<Button>();
            for (int i = 0; i < 600 && !close.interactable; i++)
            {
                EngineLoop.Step();
            }
            Assert.True(close.interactable);
            return Host.Find("Canvas/ScrCsvDownloader/Log").GetComponent<Text>().text;
        }
        finally
        {
            SheetServer.Stop();
        }
    }

    [Fact]
    public void DownloadedWorksheetIsSavedAsLevelData()
    {
        string sheet = "Level,Wave,RailNum\n0,1,2\n0,2,3\n";
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "Waves.csv"), sheet);

        Assert.Contains("Downloaded: Waves\nSaving CSV... Done", Download(Application.persistentDataPath));
        Assert.Equal(sheet, RSManager.Deserialize<string>(ScreenCsvDownloader.FileName));

        Host.Execute("click Canvas/ScrCsvDownloader/Close");
        Assert.False(Host.Find("Canvas/ScrCsvDownloader").activeSelf);
    }

    [Theory]
    [InlineData(false, "refused")]
    [InlineData(true, "404")]
    public void UnreachableServerOrMissingWorksheetIsReportedAndEnds(bool serverRunning, string error)
    {
        string log = Download(serverRunning ? Application.persistentDataPath : null);

        Assert.Contains("Waves: ", log);
        Assert.Contains(error, log);
        Assert.EndsWith("csv == null\n", log);
        Assert.Null(RSManager.Deserialize<string>(ScreenCsvDownloader.FileName));
    }
}
