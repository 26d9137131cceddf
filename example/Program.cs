/*
 * Runs one media file through a Player from the command line, printing every event the player
 * raises and the file's figures. It builds the event provider by hand and adds a printing handler
 * for each event. It then opens the file, and only if OnOpenSuccess fired during Open does it
 * play, seek to the middle, write a bitmap beside the file, stop and close. The provider is
 * disposed whichever way the open went, and the exit code reports the outcome.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using APlayerLib;

namespace Example
{
    /// <summary>
    /// Opens the media file given as the argument, prints its figures and the player's events,
    /// plays, seeks to the middle, takes a snapshot next to the file, stops and closes.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            // Exit codes: 2 for a wrong argument count, 1 when the open failed, 0 when it
            // succeeded.
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: Example <media file>");
                return 2;
            }
            // Made absolute so that the snapshot path built from it below is absolute too.
            string path = Path.GetFullPath(args[0]);
            Player player = new Player();
            Console.WriteLine("version: " + player.GetVersion());

            // Mono has no COM event glue, so make the provider named by [ComEventInterface] with
            // the player, as the CLR does on Windows, and add the handlers through it.
            ComEventInterfaceAttribute link = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(typeof(_IPlayerEvents_Event), typeof(ComEventInterfaceAttribute));
            _IPlayerEvents_Event events = (_IPlayerEvents_Event)Activator.CreateInstance(link.EventProvider, player);
            // Set only by the OnOpenSuccess handler; it decides both the playback branch and the
            // exit code.
            bool opened = false;
            events.OnMessage += (id, message, wParam, lParam) => Console.WriteLine("OnMessage({0}, {1}, {2}, {3})", id, message, wParam, lParam);
            events.OnOpenSuccess += id => { opened = true; Console.WriteLine("OnOpenSuccess({0})", id); };
            events.OnOpenFailed += (id, reason) => Console.WriteLine("OnOpenFailed({0}, {1})", id, reason);
            events.OnBuffer += (id, percent) => Console.WriteLine("OnBuffer({0}, {1})", id, percent);
            events.OnPlaying += id => Console.WriteLine("OnPlaying({0})", id);
            events.OnPlayComplete += id => Console.WriteLine("OnPlayComplete({0})", id);
            events.OnPlayFailed += (id, reason) => Console.WriteLine("OnPlayFailed({0}, {1})", id, reason);
            events.OnNeedLicense += id => Console.WriteLine("OnNeedLicense({0})", id);
            events.OnDownloadCodecs += (id, codecPath, description) => Console.WriteLine("OnDownloadCodecs({0}, {1}, {2})", id, codecPath, description);
            events.OnDvdEvent += (id, eventCode, parameter) => Console.WriteLine("OnDvdEvent({0}, {1}, {2})", id, eventCode, parameter);
            events.OnVideoSizeChanged += id => Console.WriteLine("OnVideoSizeChanged({0})", id);
            events.OnStateChanged += (id, oldState, newState) => Console.WriteLine("OnStateChanged({0}, {1}, {2})", id, oldState, newState);
            events.OnAskOpenChain += (id, errorCode) => Console.WriteLine("OnAskOpenChain({0}, {1})", id, errorCode);
            events.OnSeekCompleted += (id, position) => Console.WriteLine("OnSeekCompleted({0}, {1})", id, position);

            // Set before Open so that every handler prints 1 as the id; the tests show that events
            // carry the id given here.
            player.SetPlayerId(1);
            player.Open(path);
            // Relies on OnOpenSuccess being raised before Open returns, as the tests also expect;
            // otherwise opened would still be false here.
            if (opened)
            {
                Console.WriteLine("duration: {0} ms, bit rate: {1} kbit/s, video: {2} x {3}",
                    player.GetDuration(), player.GetBitRate(), player.GetVideoWidth(), player.GetVideoHeight());
                player.Play();
                // Seeks to half the duration; for example, a duration of 10000 ms gives 5000 ms.
                player.SetPosition(player.GetDuration() / 2);
                // Replaces only the extension, so movie.avi becomes movie.bmp in the same folder.
                string snapshot = Path.ChangeExtension(path, ".bmp");
                player.SnapshotBitmap(snapshot);
                Console.WriteLine("snapshot: " + snapshot);
                player.Stop();
                player.Close();
            }
            ((IDisposable)events).Dispose();
            return opened ? 0 : 1;
        }
    }
}
