/*
 * Drives a Player through real files and checks the order of its events and the figures it
 * reports. xUnit builds a new instance for each test, so every test gets its own temporary folder,
 * a player with id 5 and an event provider, all torn down in Dispose. Handlers turn each event
 * into one log string, and the tests compare the whole log with the sequence they expect. WriteAvi
 * supplies a minimal AVI whose header alone fixes the duration, bit rate and picture size.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Xunit;

namespace APlayerLib.Tests
{
    public class MediaTests : IDisposable
    {
        /// <summary>
        /// A random name under the temp folder keeps runs and tests apart.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly List<string> log = new List<string>();
        readonly Player player = new Player();
        readonly _IPlayerEvents_Event events;

        public MediaTests()
        {
            Directory.CreateDirectory(folder);
            // This 5 appears as the id in every expected log entry.
            player.SetPlayerId(5);
            events = Events(player);
        }

        public void Dispose()
        {
            // Under Mono a provider left to the GC may be finalized after its connection point's
            // wrapper, and Mono aborts on that call; disposing it first keeps the order.
            ((IDisposable)events).Dispose();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// The step the CLR takes on Windows when a handler is first added (Mono has none): create
        /// the provider named by [ComEventInterface] with the player as its container.
        /// </summary>
        static _IPlayerEvents_Event Events(Player player)
        {
            ComEventInterfaceAttribute link = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(typeof(_IPlayerEvents_Event), typeof(ComEventInterfaceAttribute));
            return (_IPlayerEvents_Event)Activator.CreateInstance(link.EventProvider, player);
        }

        /// <summary>
        /// A RIFF AVI file that holds only its main header: 25 frames a second for 10 s at 1000
        /// kbit/s, 320 x 240.
        /// </summary>
        string WriteAvi()
        {
            // The name holds a space and a non-ASCII letter, so every open in these tests passes
            // such a path.
            string path = Path.Combine(folder, "clip ä.avi");
            using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
            {
                writer.Write(Encoding.ASCII.GetBytes("RIFF"));
                // The RIFF size counts everything after the RIFF header: 4 for the form type, 12
                // for the LIST header and its type, 8 for the avih header and 56 for its body, 80
                // in all.
                writer.Write(4 + 12 + 8 + 56);
                // Writes the form type, with its trailing space, and the LIST chunk id in one
                // call.
                writer.Write(Encoding.ASCII.GetBytes("AVI LIST"));
                // The LIST size is 4 for hdrl, 8 for the avih header and 56 for its body, 68 in
                // all.
                writer.Write(4 + 8 + 56);
                writer.Write(Encoding.ASCII.GetBytes("hdrlavih"));
                // First comes the avih size, 56, then its 14 fields. 40000 µs a frame gives 25
                // frames a second, 125000 bytes a second gives 1000 kbit/s, and 250 frames at 40
                // ms give 10 s. Then come one stream, 320 x 240 and reserved zeros; BinaryWriter
                // writes each value little-endian.
                foreach (int field in new[] { 56, 40000, 125000, 0, 0, 250, 0, 1, 0, 320, 240, 0, 0, 0, 0 })
                    writer.Write(field);
            }
            return path;
        }

        /// <summary>
        /// Joins the name and numbers with spaces; for example, Record("StateChanged", 5, 1, 3)
        /// logs "StateChanged 5 1 3".
        /// </summary>
        void Record(string name, params int[] args) { log.Add(name + " " + string.Join(" ", args)); }
        void OnOpenSuccess(int id) { Record("OpenSuccess", id); }
        /// <summary>
        /// Any nonzero reason is logged as 1, so the tests do not depend on the exact failure code.
        /// </summary>
        void OnOpenFailed(int id, int reason) { Record("OpenFailed", id, reason == 0 ? 0 : 1); }
        void OnBuffer(int id, int percent) { Record("Buffer", id, percent); }
        void OnVideoSizeChanged(int id) { Record("VideoSizeChanged", id); }
        void OnStateChanged(int id, int oldState, int newState) { Record("StateChanged", id, oldState, newState); }
        void OnPlaying(int id) { Record("Playing", id); }
        void OnPlayFailed(int id, int reason) { Record("PlayFailed", id, reason == 0 ? 0 : 1); }
        void OnPlayComplete(int id) { Record("PlayComplete", id); }
        void OnSeekCompleted(int id, int position) { Record("SeekCompleted", id, position); }

        [Fact]
        public void OpensAFileWithTheFiguresOfItsHeaderThenCloses()
        {
            // Handlers go on before Open so the events it raises are seen.
            events.OnBuffer += OnBuffer;
            events.OnOpenSuccess += OnOpenSuccess;
            events.OnVideoSizeChanged += OnVideoSizeChanged;
            player.Open(WriteAvi());
            // All three arrive before Open returns, in this order.
            Assert.Equal(new[] { "Buffer 5 100", "OpenSuccess 5", "VideoSizeChanged 5" }, log);
            // 10000 ms is 250 frames at 40 ms each, and 1000 is 125000 bytes a second times 8,
            // divided by 1000.
            Assert.Equal(10000, player.GetDuration());
            Assert.Equal(1000, player.GetBitRate());
            Assert.Equal(320, player.GetVideoWidth());
            Assert.Equal(240, player.GetVideoHeight());
            player.Close();
            Assert.Equal(0, player.GetDuration() + player.GetBitRate() + player.GetVideoWidth() + player.GetVideoHeight());
        }

        [Fact]
        public void PlayPauseAndStopChangeTheState()
        {
            player.Open(WriteAvi());
            // Added after Open, so the log starts with Play's events.
            events.OnStateChanged += OnStateChanged;
            events.OnPlaying += OnPlaying;
            player.Play();
            player.Pause();
            player.Stop();
            // Play moves the state from 1 to 3 and raises Playing after that change; Pause goes
            // from 3 to 2 and Stop from 2 to 1.
            Assert.Equal(new[] { "StateChanged 5 1 3", "Playing 5", "StateChanged 5 3 2", "StateChanged 5 2 1" }, log);
        }

        [Fact]
        public void SeeksAndCompletesAtTheEnd()
        {
            player.Open(WriteAvi());
            events.OnSeekCompleted += OnSeekCompleted;
            events.OnPlayComplete += OnPlayComplete;
            player.Play();
            player.SetPosition(4000);
            Assert.Equal(4000, player.GetPosition());
            // A position past the 10000 ms duration is clamped to it, and reaching the end raises
            // PlayComplete after the seek event.
            player.SetPosition(60000);
            Assert.Equal(10000, player.GetPosition());
            Assert.Equal(new[] { "SeekCompleted 5 4000", "SeekCompleted 5 10000", "PlayComplete 5" }, log);
        }

        [Fact]
        public void SnapshotHasTheVideoSize()
        {
            string bitmap = Path.Combine(folder, "snapshot.bmp");
            player.Open(WriteAvi());
            player.SnapshotBitmap(bitmap);
            byte[] bytes = File.ReadAllBytes(bitmap);
            // A BMP's 14-byte file header is followed by the info header, whose width sits at
            // offset 18 and height at offset 22.
            Assert.Equal(320, BitConverter.ToInt32(bytes, 18));
            Assert.Equal(240, BitConverter.ToInt32(bytes, 22));
        }

        [Fact]
        public void FailuresReachTheCaller()
        {
            events.OnOpenFailed += OnOpenFailed;
            events.OnPlayFailed += OnPlayFailed;
            // The file does not exist, so OpenFailed is raised with a nonzero reason, and Play
            // with nothing open raises PlayFailed.
            player.Open(Path.Combine(folder, "missing.avi"));
            player.Play();
            Assert.Equal(new[] { "OpenFailed 5 1", "PlayFailed 5 1" }, log);
            // The snapshot call fails with nothing open, and interop surfaces that failure as a
            // COMException.
            Assert.Throws<COMException>(() => player.SnapshotBitmap(Path.Combine(folder, "snapshot.bmp")));
        }

        [Fact]
        public void EachAddIsOneConnectionAndEachRemoveEndsOne()
        {
            // The same delegate added twice makes two connections, so one Play logs twice; the
            // counts go 2, 3, 3, 4 as the connections go 2, 1, 0, 1.
            events.OnPlayFailed += OnPlayFailed;
            events.OnPlayFailed += OnPlayFailed;
            player.Play();
            Assert.Equal(2, log.Count);
            events.OnPlayFailed -= OnPlayFailed;
            player.Play();
            Assert.Equal(3, log.Count);
            events.OnPlayFailed -= OnPlayFailed;
            player.Play();
            Assert.Equal(3, log.Count);
            events.OnPlayFailed += OnPlayFailed;
            player.Play();
            Assert.Equal(4, log.Count);
        }

        [Fact]
        public void DisposeEndsTheRemainingConnections()
        {
            events.OnPlayFailed += OnPlayFailed;
            events.OnOpenFailed += OnOpenFailed;
            ((IDisposable)events).Dispose();
            // Play and a failed Open would each log one entry if either connection were still
            // there.
            player.Play();
            player.Open(Path.Combine(folder, "missing.avi"));
            Assert.Empty(log);
        }
    }
}
