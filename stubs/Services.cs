// Stand-ins for the outside services: the ad network (UnityEngine.Advertisements), sign-in and
// leaderboard (Social), analytics (UnityEngine.Analytics), and the Android share and camera
// plug-in (AndroidSocialGate, AndroidCamera). What a service would show is printed.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool ready = true;
        public static ShowResult result = ShowResult.Finished;

        /// <summary>
        /// placementId is ignored and the static ready flag decides, while Unity Ads answers for
        /// each placement from what it has loaded.
        /// </summary>
        public static bool IsReady(string placementId)
        {
            return ready;
        }

        public static void Show(string placementId, ShowOptions options = null)
        {
            ShowResult shown = ready ? result : ShowResult.Failed;
            Console.WriteLine("(ad) " + placementId + ": " + shown);
            options?.resultCallback?.Invoke(shown);
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        /// <summary>
        /// The event is only appended to log.txt through Debug.Log, while Unity Analytics sends it
        /// to its service.
        /// </summary>
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Debug.Log("Analytics " + customEventName + ": " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
        }
    }
}

namespace UnityEngine
{
    public class LocalUser
    {
        public bool authenticated;

        /// <summary>
        /// Sign-in always succeeds at once here, calling back with true, while on a device the
        /// platform decides and may fail or answer later.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }
    }

    public static class Social
    {
        public static LocalUser localUser = new LocalUser();
        internal static Dictionary<string, long> boards = new Dictionary<string, long>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (localUser.authenticated && (!boards.ContainsKey(board) || boards[board] < score))
            {
                boards[board] = score;
            }
            callback(localUser.authenticated);
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("(leaderboard) " + (boards.Count == 0 ? "no scores yet" : string.Join(", ", boards.Select(b => b.Key + ": best " + b.Value))));
        }
    }
}

public static class AndroidSocialGate
{
    public static void StartShareIntent(string caption, string message, string subject)
    {
        Console.WriteLine("(share sheet) " + caption + ": " + message.Replace("\n", " "));
    }
}

public class GallerySaveResult
{
    public string imagePath;
}

public class AndroidCamera
{
    public static AndroidCamera instance = new AndroidCamera();
    public event Action<GallerySaveResult> OnImageSaved;

    public void SaveScreenshotToGallery(string name)
    {
        string folder = Path.Combine(Application.persistentDataPath, "gallery");
        Directory.CreateDirectory(folder);
        GallerySaveResult result = new GallerySaveResult();
        result.imagePath = Path.GetFullPath(Path.Combine(folder, name + DateTime.Now.Ticks + ".png"));
        File.WriteAllBytes(result.imagePath, BlankPng(Screen.width, Screen.height));
        Console.WriteLine("(gallery) saved " + result.imagePath);
        OnImageSaved?.Invoke(result);
    }

    static byte[] BlankPng(int width, int height)
    {
        MemoryStream png = new MemoryStream();
        png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
        byte[] header = new byte[13];
        BinaryPrimitives.WriteInt32BigEndian(header, width);
        BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
        header[8] = 8;
        header[9] = 2;
        Chunk(png, "IHDR", header);
        MemoryStream pixels = new MemoryStream();
        using (ZLibStream zlib = new ZLibStream(pixels, CompressionLevel.Optimal, true))
        {
            zlib.Write(new byte[(width * 3 + 1) * height]);
        }
        Chunk(png, "IDAT", pixels.ToArray());
        Chunk(png, "IEND", new byte[0]);
        return png.ToArray();
    }

    static void Chunk(Stream png, string type, byte[] data)
    {
        byte[] body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
        byte[] number = new byte[4];
        BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
        png.Write(number);
        png.Write(body);
        uint crc = 0xffffffff;
        foreach (byte b in body)
        {
            crc ^= b;
            for (int k = 0; k < 8; k++)
            {
                crc = (crc >> 1) ^ (0xedb88320 & (0 - (crc & 1)));
            }
        }
        BinaryPrimitives.WriteUInt32BigEndian(number, ~crc);
        png.Write(number);
    }
}
