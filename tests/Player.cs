using System.Buffers.Binary;
using System.Diagnostics;
using System.Reflection;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace WindowsGame1.Tests
{
    /// <summary>
    /// Plays the built game as a user does: starts it in a working directory of its own with the
    /// given config.txt, finds its window on the X display, gives it keys and clicks with xdotool
    /// and reads back what it draws with xwd. Sounds named in tones are swapped for a steady sound in a
    /// copy of the game, whose OpenAL output is written to out.wav.
    /// </summary>
    sealed class Player : IDisposable
    {
        static readonly string Game = typeof(Player).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "Game").Value;

        readonly string Dir = Directory.CreateTempSubdirectory("rammus").FullName;
        readonly Process game;
        string window = "";

        public Player(string config, params string[] tones)
        {
            string folder = Game;
            ProcessStartInfo start = new ProcessStartInfo { WorkingDirectory = Dir };
            if (tones.Length > 0)
            {
                folder = Path.Combine(Dir, "game");
                Run("cp", "-r", Game, folder);
                foreach (string name in tones)
                    Tone(Path.Combine(folder, "Content", name + ".xnb"));
                File.WriteAllText(Path.Combine(Dir, "alsoft.conf"), "[wave]\nfile=" + Path.Combine(Dir, "out.wav") + "\n");
                start.Environment["ALSOFT_DRIVERS"] = "wave";
                start.Environment["ALSOFT_CONF"] = Path.Combine(Dir, "alsoft.conf");
            }
            Best = config;
            start.FileName = Path.Combine(folder, "WindowsGame1");
            game = Process.Start(start)!;
            Assert.True(Until(() => (window = Run("xdotool", "search", "--onlyvisible", "--pid", game.Id.ToString()).Trim()) != "", 20), "no window");
            Run("xdotool", "windowfocus", window);
        }

        public string Best
        {
            get { return File.ReadAllText(Path.Combine(Dir, "config.txt")); }
            set { File.WriteAllText(Path.Combine(Dir, "config.txt"), value); }
        }

        public void Key(string key, int ms = 200)
        {
            Run("xdotool", "windowfocus", window);
            Run("xdotool", "keydown", key);
            Thread.Sleep(ms);
            Run("xdotool", "keyup", key);
        }

        public void Move(int x, int y) => Run("xdotool", "mousemove", "--window", window, x.ToString(), y.ToString());

        /// <summary>Presses the left button long enough for the screens, which poll once a frame, to see it.</summary>
        public void Click(int x, int y)
        {
            Move(x, y);
            Thread.Sleep(100);
            Run("xdotool", "mousedown", "1");
            Thread.Sleep(150);
            Run("xdotool", "mouseup", "1");
            Thread.Sleep(100);
        }

        /// <summary>Asks the window to close, as a window manager does for its close button, and waits for the game to end.</summary>
        public bool Close()
        {
            Run("/usr/bin/python3", "-c", "import sys\nfrom Xlib import display, protocol, X\nd = display.Display()\n" +
                "w = d.create_resource_object('window', int(sys.argv[1]))\n" +
                "w.send_event(protocol.event.ClientMessage(window=w, client_type=d.intern_atom('WM_PROTOCOLS'), data=(32, [d.intern_atom('WM_DELETE_WINDOW'), X.CurrentTime, 0, 0, 0])))\n" +
                "d.flush()", window);
            return game.WaitForExit(10000);
        }

        /// <summary>The window as it is drawn now, as 0xRRGGBB at x and y.</summary>
        public Func<int, int, int> Shot()
        {
            byte[] xwd = RunBytes("xwd", "-silent", "-id", window);
            if (xwd.Length < 100)
                return (x, y) => -1;
            int Field(int i) => BinaryPrimitives.ReadInt32BigEndian(xwd.AsSpan(i * 4));
            int data = Field(0) + Field(19) * 12, line = Field(12);
            return (x, y) => BitConverter.ToInt32(xwd, data + y * line + x * 4) & 0xFFFFFF;
        }

        /// <summary>The one colour of a placeholder texture: the last pixel of its .xnb.</summary>
        public static int Colour(string asset)
        {
            byte[] xnb = File.ReadAllBytes(Path.Combine(Game, "Content", asset + ".xnb"));
            return xnb[^4] << 16 | xnb[^3] << 8 | xnb[^2];
        }

        /// <summary>Waits until the asset's colour is drawn at x and y, or anywhere in the box of width and height from there.</summary>
        public bool Shows(string asset, int x, int y, int width = 1, int height = 1, int seconds = 10)
        {
            int colour = Colour(asset);
            return Until(() =>
            {
                Func<int, int, int> shot = Shot();
                for (int i = 0; i < width * height; i++)
                    if (shot(x + i % width, y + i / width) == colour)
                        return true;
                return false;
            }, seconds);
        }

        /// <summary>How many cells of a digit strip, each width wide, are drawn from x on in a row.</summary>
        public int Digits(string font, int x, int y, int width)
        {
            Func<int, int, int> shot = Shot();
            int n = 0, colour = Colour(font);
            while (shot(x + n * width + width / 2, y) == colour)
                n++;
            return n;
        }

        public static bool Until(Func<bool> seen, int seconds = 10)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!seen())
            {
                if (clock.Elapsed.TotalSeconds > seconds)
                    return false;
                Thread.Sleep(50);
            }
            return true;
        }

        /// <summary>Ends the game and returns the peak of each sound heard in out.wav, in order.</summary>
        public List<float> Bursts()
        {
            Thread.Sleep(500);
            Stop();
            byte[] wav = File.ReadAllBytes(Path.Combine(Dir, "out.wav"));
            List<float> peaks = new List<float>();
            int start = wav.AsSpan().IndexOf("data"u8) + 8, heard = -1;
            for (int i = start; i + 4 <= wav.Length; i += 4)
            {
                float level = Math.Abs(BitConverter.ToSingle(wav, i));
                if (level > 0.001f)
                {
                    // A sound is new after a tenth of a second of silence: 9600 samples at 48 kHz in stereo.
                    if (heard < 0 || i - heard > 9600 * 4)
                        peaks.Add(0);
                    peaks[^1] = Math.Max(peaks[^1], level);
                    heard = i;
                }
            }
            return peaks;
        }

        /// <summary>Writes 0.3 s of one steady level, which sounds add up to whatever their phase, as a SoundEffect .xnb in the layout mgcb gives DesktopGL.</summary>
        static void Tone(string path)
        {
            using BinaryWriter w = new BinaryWriter(File.Create(path));
            w.Write("XNBd"u8);
            w.Write((byte)5);
            w.Write((byte)0);
            w.Write(0);
            w.Write((byte)1);
            w.Write("Microsoft.Xna.Framework.Content.SoundEffectReader");
            w.Write(0);
            w.Write((byte)0);
            w.Write((byte)1);
            // WAVEFORMATEX: PCM, mono, 22050 Hz, 44100 bytes a second, 2-byte blocks, 16 bits.
            w.Write(18);
            w.Write((short)1);
            w.Write((short)1);
            w.Write(22050);
            w.Write(44100);
            w.Write((short)2);
            w.Write((short)16);
            w.Write((short)0);
            w.Write(6615 * 2);
            for (int i = 0; i < 6615; i++)
                w.Write((short)16000);
            w.Write(0);
            w.Write(0);
            w.Write(300);
            w.Seek(6, SeekOrigin.Begin);
            w.Write((int)w.BaseStream.Length);
        }

        static string Run(params string[] args) => System.Text.Encoding.UTF8.GetString(RunBytes(args));

        static byte[] RunBytes(params string[] args)
        {
            ProcessStartInfo start = new ProcessStartInfo(args[0]) { RedirectStandardOutput = true };
            foreach (string arg in args.Skip(1))
                start.ArgumentList.Add(arg);
            using Process p = Process.Start(start)!;
            MemoryStream output = new MemoryStream();
            Task copy = p.StandardOutput.BaseStream.CopyToAsync(output);
            if (!p.WaitForExit(10000))
                p.Kill();
            copy.Wait();
            return output.ToArray();
        }

        void Stop()
        {
            if (!game.HasExited)
                game.Kill(true);
            game.WaitForExit();
        }

        public void Dispose()
        {
            Stop();
            Directory.Delete(Dir, true);
        }
    }
}
