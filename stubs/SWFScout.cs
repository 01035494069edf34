// Plain stand-in for the SWF writing library SWFScout and its image add-on SWFScoutImgAddon.
// It counts the frames shown, reads the FLV video it is given (frame count and frame rate) and
// writes a minimal valid uncompressed SWF: header with size, frame rate and frame count, the
// background colour, one ShowFrame tag a frame and End. Scripts, shapes, buttons, texts, fonts
// and images get ids but are not encoded.
using System;
using System.IO;
using System.Text;

namespace SWFScout
{
    public enum SWFSystemCoord { SWFSystemCoord_TWIPS, SWFSystemCoord_PIXELS }
    public enum SWFActionType
    {
        SWFACTION_PLAY, SWFACTION_STOP, SWFACTION_ADD, SWFACTION_ADD2, SWFACTION_SUBTRACT,
        SWFACTION_MULTIPLY, SWFACTION_DIVIDE, SWFACTION_GREATER, SWFACTION_TONUMBER, SWFACTION_POP,
        SWFACTION_PUSHDUPLICATE, SWFACTION_STACKSWAP, SWFACTION_GETVARIABLE, SWFACTION_SETVARIABLE,
        SWFACTION_SETPROPERTY, SWFACTION_GETMEMBER, SWFACTION_SETMEMBER, SWFACTION_CALLMETHOD
    }
    public enum SWFExtIncludeMode { SWFEXT_INCLUDE }
    public enum SWFFillImageMode { SWFFILL_STRETCHED_IMAGE }
    public enum SWFButtonState { SWFBUTTON_UP, SWFBUTTON_OVER, SWFBUTTON_DOWN, SWFBUTTON_HITTEST }
    public enum SWFButtonEvent { SWFBUTTONEVENT_MOUSE_DOWN, SWFBUTTONEVENT_MOUSE_UP }

    public class FlashMovie
    {
        private int _nextId;
        private int _width, _height, _version = 8;
        private byte[] _background = { 255, 255, 255 };

        public string LicenseName { get; private set; }
        public string LicenseKey { get; private set; }
        public bool Compressed { get; set; }
        public float FramesPerSecond { get; set; }
        public int FramesCount { get; private set; }
        public int VIDEO_FrameCount { get; private set; }
        public double VIDEO_FramesPerSecond { get; private set; }

        public void InitLibrary(string name, string key)
        {
            LicenseName = name;
            LicenseKey = key;
        }

        /// <summary>
        /// Sizes are in pixels; the SWF header holds them in twips.
        /// </summary>
        public void BeginMovie(int xmin, int ymin, int xmax, int ymax, SWFSystemCoord coord, float fps, int version)
        {
            int scale = coord == SWFSystemCoord.SWFSystemCoord_PIXELS ? 20 : 1;
            _width = (xmax - xmin) * scale;
            _height = (ymax - ymin) * scale;
            FramesPerSecond = fps;
            _version = version;
            FramesCount = 0;
        }

        public void SetBackgroundColor(int r, int g, int b) { _background = new[] { (byte)r, (byte)g, (byte)b }; }

        private int NewId() { return ++_nextId; }

        public int AddScript() { return NewId(); }
        public void SCRIPT_ConstantPool(string names) { }
        public void SCRIPT_Push(string value) { }
        public void SCRIPT_Push(int value) { }
        public void SCRIPT_AddAction(SWFActionType action) { }
        public void SCRIPT_GetVariable(string name) { }
        public void SCRIPT_SetVar(string name, int value) { }
        public void SCRIPT_GotoAndStop2(int frame) { }
        public void SCRIPT_AddCompiledBytecode(string hex) { }
        public int AddFont(string name, int size, bool bold, bool italic, bool antialias, bool embed, int color) { return NewId(); }
        public int AddText(string text, int r, int g, int b, int alpha, int font, int x1, int y1, int x2, int y2) { return NewId(); }
        public int AddShape() { return NewId(); }
        public void SHAPE_RoundRect(int x1, int y1, int x2, int y2, int radius) { }
        public void SHAPE_Rectangle(int x1, int y1, int x2, int y2) { }
        public void SHAPE_SetImageFill(int image, SWFFillImageMode mode) { }
        public void SHAPE_SetSolidColor(int r, int g, int b, bool gradient, int alpha) { }
        public int AddButton(bool menu, bool track) { return NewId(); }
        public void BUTTON_AddShape(int shape, SWFButtonState state) { }
        public void BUTTON_SetScriptOnEvent(SWFButtonEvent buttonEvent, int script) { }
        public int AddEmptyImage() { return NewId(); }
        public void IMAGE_LoadFromHandle(uint hbitmap) { }
        public void PlaceVideo(int video, int depth) { }
        public void PlaceSprite(int sprite, int depth) { }
        public void PlaceText(int text, int depth) { }
        public void PlaceShape(int shape, int depth) { }
        public void PlaceButton(int button, int depth) { }
        public void PLACE_SetTranslate(int x, int y) { }
        public void PLACE_SetScale(float x, float y) { }
        public void RemoveObject(int depth) { }
        public void SetFrameActions(int script) { }
        public void EndMovie() { }

        public int AddImageFromFilename(string path)
        {
            File.ReadAllBytes(path);
            return NewId();
        }

        public int AddExternalSWF(string path, SWFExtIncludeMode mode, bool flag)
        {
            string signature = Encoding.ASCII.GetString(File.ReadAllBytes(path), 0, 3);
            if (signature != "FWS" && signature != "CWS") throw new InvalidDataException("Not a SWF file: " + path);
            return NewId();
        }

        /// <summary>
        /// Throws while the file is missing. The frame count is the number of video tags, the
        /// frame rate that of the onMetaData script tag, else the one the time stamps give.
        /// </summary>
        public int AddVideoFromFileName(string path)
        {
            byte[] flv = File.ReadAllBytes(path);
            if (flv.Length < 13 || Encoding.ASCII.GetString(flv, 0, 3) != "FLV") throw new InvalidDataException("Not an FLV file: " + path);
            int pos = (int)BigEndian(flv, 5, 4) + 4;
            int frames = 0;
            long firstStamp = -1, lastStamp = 0;
            double fps = 0;
            while (pos + 11 <= flv.Length)
            {
                int type = flv[pos];
                int size = (int)BigEndian(flv, pos + 1, 3);
                long stamp = BigEndian(flv, pos + 4, 3) | ((long)flv[pos + 7] << 24);
                if (pos + 11 + size > flv.Length) break;
                if (type == 9)
                {
                    frames++;
                    if (firstStamp < 0) firstStamp = stamp;
                    lastStamp = stamp;
                }
                else if (type == 18)
                {
                    fps = MetaNumber(flv, pos + 11, size, "framerate");
                }
                pos += 11 + size + 4;
            }
            if (fps <= 0 && frames > 1 && lastStamp > firstStamp)
                fps = (frames - 1) * 1000.0 / (lastStamp - firstStamp);
            VIDEO_FrameCount = frames;
            VIDEO_FramesPerSecond = fps;
            return NewId();
        }

        private static long BigEndian(byte[] b, int start, int count)
        {
            long v = 0;
            for (int i = 0; i < count; i++) v = (v << 8) | b[start + i];
            return v;
        }

        /// <summary>
        /// An AMF0 number property: its name, the number marker 0 and a big-endian double.
        /// </summary>
        private static double MetaNumber(byte[] b, int start, int size, string name)
        {
            byte[] key = Encoding.ASCII.GetBytes(name);
            for (int i = start; i + key.Length + 9 <= start + size; i++)
            {
                int k = 0;
                while (k < key.Length && b[i + k] == key[k]) k++;
                if (k == key.Length && b[i + k] == 0)
                {
                    byte[] d = new byte[8];
                    Array.Copy(b, i + k + 1, d, 0, 8);
                    Array.Reverse(d);
                    return BitConverter.ToDouble(d, 0);
                }
            }
            return 0;
        }

        public void ShowFrame(int count)
        {
            FramesCount += count;
        }

        public void SaveToFile(string path)
        {
            MemoryStream body = new MemoryStream();
            BinaryWriter w = new BinaryWriter(body);
            WriteRect(w, _width, _height);
            w.Write((ushort)Math.Round(FramesPerSecond * 256));
            w.Write((ushort)FramesCount);
            w.Write((ushort)(9 << 6 | 3));
            w.Write(_background);
            for (int i = 0; i < FramesCount; i++) w.Write((ushort)(1 << 6));
            w.Write((ushort)0);
            w.Flush();

            using (BinaryWriter file = new BinaryWriter(File.Create(path)))
            {
                file.Write(Encoding.ASCII.GetBytes("FWS"));
                file.Write((byte)_version);
                file.Write((uint)(8 + body.Length));
                file.Write(body.ToArray());
            }
        }

        /// <summary>
        /// RECT: five bits for the field width, then Xmin, Xmax, Ymin, Ymax, padded to a byte.
        /// </summary>
        private static void WriteRect(BinaryWriter w, int xmax, int ymax)
        {
            int nbits = 1;
            while ((1 << (nbits - 1)) <= Math.Max(xmax, ymax)) nbits++;
            int bits = 0, count = 0;
            Action<int, int> put = (value, width) =>
            {
                for (int b = width - 1; b >= 0; b--)
                {
                    bits = (bits << 1) | ((value >> b) & 1);
                    if (++count % 8 == 0) w.Write((byte)bits);
                }
            };
            put(nbits, 5);
            put(0, nbits); put(xmax, nbits); put(0, nbits); put(ymax, nbits);
            if (count % 8 != 0) put(0, 8 - count % 8);
        }
    }

    public class FlashMovieClass : FlashMovie { }
}

namespace SWFScoutImgAddon
{
    public class ImageLoader
    {
        private SWFScout.FlashMovie _movie;
        public void ConnectToSWFLibrary(SWFScout.FlashMovie movie) { _movie = movie; }
        public void DisconnectFromSWFLibrary() { _movie = null; }
    }

    public class ImageLoaderClass : ImageLoader { }
}
