/*
 * Lists the image files of one format in a folder, sorted by name, and serves each as a
 * display-size bitmap, a thumbnail, or the full-size PNG that shares its base name. In memory mode
 * the constructor decodes every file once into three parallel arrays indexed like the file list;
 * otherwise each getter reads the file again and returns a new bitmap. Two cursors, one for
 * display images and one for thumbnails, are stepped by Next and Previous. Delete resets both
 * cursors, rescans the folder and rebuilds the arrays.
 */
using System;

namespace NorlaRex
{
    using System.IO;
    using System.Drawing;
    using System.Drawing.Imaging;

    class ImageDir
    {
        private string _folderPath;
        private FileInfo[] _fileList;
        private DirectoryInfo _dirinfo;
        /// <summary>
        /// Last valid file index, _fileList.Length - 1, so -1 when no file matches; the index
        /// checks compare against it.
        /// </summary>
        private int _maxIndex;
        /// <summary>
        /// Display cursor used by Next, Previous, Img() and ImgPath; it starts at 0, so the first
        /// Next returns index 1. The thumbnail cursor below moves on its own.
        /// </summary>
        private int _current_image;
        private int _current_thumb;

        /// <summary>
        /// Display size for Img(int) and the cache; GetThumbnailImage scales to exactly this,
        /// whatever the source proportions.
        /// </summary>
        private int _Height = 300;
        private int _Width = 400;

        private int _HeightThumb = 60;
        private int _WidthThumb = 80;

        private Bitmap[] _thumbNails;
        private Bitmap[] _images;
        private Bitmap[] _imagesLarge;

        /// <summary>
        /// _inMemory turns true only inside loadInMem and is what the getters test; _inmem keeps
        /// the constructor's request, which Delete uses to decide whether to rebuild.
        /// </summary>
        private bool _inMemory;
        private string _fileType;
        private bool _inmem = true;

        public ImageDir(string folderPath, ImageFormat frmt, bool inMemory, int w, int h, int wt, int ht)
        {
            _dirinfo = new DirectoryInfo(folderPath);
            _fileType = frmt.ToString().ToLower();
            _fileList = ByName(_dirinfo.GetFiles("*." + _fileType));
            // Sizes are set before loadInMem so the cache is built at these sizes rather than the
            // field defaults.
            Height = h;
            Width = w;
            HeightThumb = ht;
            WidthThumb = wt;
            _folderPath = folderPath;
            // Unlike the other constructor, an empty folder is accepted here and leaves _maxIndex
            // at -1.
            _maxIndex = _fileList.Length - 1;
            _inmem = inMemory;
            if (inMemory) { loadInMem(); }
        }

        ~ImageDir()
        {
            if (_images == null || _imagesLarge == null) return;
            for(int i = 0; i < _images.Length; i++)
            {
                _imagesLarge[i].Dispose();
            }
        }

        public ImageDir(string folderPath, ImageFormat frmt, bool inMemory)
        {
            _fileType = frmt.ToString().ToLower();
            _dirinfo = new DirectoryInfo(folderPath);
            _fileList = ByName(_dirinfo.GetFiles("*." + _fileType));
            _folderPath = folderPath;
            _inmem = inMemory;
            if (_fileList.Length == 0) throw new Exception("No Images to Import");
            _maxIndex = _fileList.Length - 1;
            if (inMemory)
            {
                loadInMem();
            }
        }

        public void Delete(int i)
        {
            // Both cursors go back to 0 because the files after i shift down by one in the
            // rescanned list.
            _current_image = 0;
            _current_thumb = 0;
            // Only the listed file is removed; its PNG sibling stays on disk.
            _fileList[i].Delete();
            _fileList = ByName(_dirinfo.GetFiles("*." + _fileType));
            _maxIndex = _fileList.Length - 1;
            if (_inmem) loadInMem();
        }

        private void loadInMem()
        {
            // Allocates all three arrays afresh, which is also how Delete refreshes the cache;
            // slot i in each matches _fileList[i].
            _thumbNails = new Bitmap[_fileList.Length];
            _images = new Bitmap[_fileList.Length];
            _imagesLarge = new Bitmap[_fileList.Length];
            _inMemory = true;
            for (int i = 0; i < _fileList.Length; i++)
            {
                Bitmap b = new Bitmap(_fileList[i].FullName);
                _thumbNails[i] = (Bitmap)b.GetThumbnailImage(WidthThumb, HeightThumb, null, IntPtr.Zero);
                _images[i] = (Bitmap)b.GetThumbnailImage(Width, Height, null, IntPtr.Zero);
                b.Dispose();
                // Swaps the extension for the PNG format name, so "Slide1.jpeg" becomes
                // "Slide1.Png"; if that file is missing, the StreamReader throws and the whole
                // load fails.
                string large = Path.ChangeExtension(_fileList[i].FullName,ImageFormat.Png.ToString());

                StreamReader sr = new StreamReader(large);

                // A copy, since a bitmap needs its stream for as long as it is used.
                using (Bitmap fromStream = new Bitmap(sr.BaseStream))
                    _imagesLarge[i] = new Bitmap(fromStream);
                sr.Close();
                sr.Dispose();
            }
        }

        /// <summary>
        /// Slides go by file name, the order in which Windows lists a folder; other systems list
        /// files in no set order.
        /// </summary>
        internal static FileInfo[] ByName(FileInfo[] files)
        {
            // Sorts the given array in place and returns it. Characters are compared one by one,
            // so "Slide10" sorts before "Slide2" because '1' precedes '2'.
            Array.Sort(files, (a, b) => StringComparer.OrdinalIgnoreCase.Compare(a.Name, b.Name));
            return files;
        }

        public Bitmap Next()
        {
            return _next(false);
        }

        public Bitmap NextThumb()
        {
            return _next(true);
        }

        /// <summary>
        /// Advances first, then checks: with three files (_maxIndex 2) and the cursor at 2, it
        /// becomes 3, is clamped back to 2 and null is returned, so further calls at the end keep
        /// returning null.
        /// </summary>
        private Bitmap _next(bool thumb)
        {
            if (thumb)
            {
                _current_thumb++;
                if (_current_thumb > _maxIndex)
                {
                    _current_thumb = _maxIndex;
                    return null;
                }
                return Thumb(_current_thumb);
            }
            else
            {
                _current_image++;
                if (_current_image > _maxIndex)
                {
                    _current_image = _maxIndex;
                    return null;
                }
            }
            return Img(_current_image);
        }

        public Bitmap Previous()
        {
            return _previous(false);
        }

        public Bitmap PreviousThumb()
        {
            return _previous(true);
        }

        /// <summary>
        /// Mirror of _next: from index 0 the cursor stays at 0 and null is returned.
        /// </summary>
        private Bitmap _previous(bool thumb)
        {
            if (thumb)
            {
                _current_thumb--;
                if (_current_thumb < 0)
                {
                    _current_thumb = 0;
                    return null;
                }
                return Thumb(_current_thumb);
            }
            else
            {
                _current_image--;
                if (_current_image < 0)
                {
                    _current_image = 0;
                    return null;
                }
            }
            return Img(_current_image);
        }

        /// <summary>
        /// Path of the file under the display cursor, not the thumbnail cursor.
        /// </summary>
        public string ImgPath
        {
            get { return _fileList[ImageIndex].FullName; }
        }

        public string DirPath
        {
            get { return _folderPath; }
        }

        public int MaxIndex
        {
            get { return _maxIndex; }
        }

        public string ImgName(int i)
        {
            return _fileList[i].Name;
        }

        public int Height
        {
            get { return _Height; }
            set { _Height = value; }
        }

        public int Width
        {
            get { return _Width; }
            set { _Width = value; }
        }

        public int HeightThumb
        {
            get { return _HeightThumb; }
            set { _HeightThumb = value; }
        }

        public int WidthThumb
        {
            get { return _WidthThumb; }
            set { _WidthThumb = value; }
        }

        /// <summary>
        /// The setter is unchecked; a value outside 0..MaxIndex makes Img(), FImg and ImgPath
        /// throw.
        /// </summary>
        public int ImageIndex
        {
            get { return _current_image; }
            set { _current_image = value; }
        }

        public int ThumbIndex
        {
            get { return _current_thumb; }
            set { _current_thumb = value; }
        }

        public int ImageCount
        {
            get { return _fileList.Length; }
        }

        private Bitmap Original(int i)
        {
            return new Bitmap(_fileList[i].FullName);
        }

        /// <summary>
        /// Only the upper bound is checked. In memory mode the same cached bitmap comes back on
        /// every call; otherwise the file is decoded, scaled to Width by Height, and the decoded
        /// original is disposed.
        /// </summary>
        public Bitmap Img(int i)
        {
            if (i > MaxIndex) return null;
            if (_inMemory)
            {
                return _images[i];
            }
            Bitmap b = Original(i);
            Bitmap smaller = (Bitmap)b.GetThumbnailImage(Width, Height, null, IntPtr.Zero);
            b.Dispose();
            return smaller;
        }

        /// <summary>
        /// Outside memory mode this returns the file at its own size, whereas Img(int) scales it.
        /// </summary>
        public Bitmap Img()
        {
            int i = ImageIndex;
            if (_inMemory)
            {
                return _images[i];
            }
            return Original(i);
        }

        /// <summary>
        /// Full-size PNG for the current display index, taken from the cache or read from disk with
        /// Bitmap.FromFile.
        /// </summary>
        public Bitmap FImg()
        {
            int i = ImageIndex;
            if (_inMemory)
            {
                return _imagesLarge[i];
            }
            string large = Path.ChangeExtension(_fileList[i].FullName, ImageFormat.Png.ToString());

            return (Bitmap)Bitmap.FromFile(large);
        }

        public Bitmap Thumb(int i)
        {
            if (i > MaxIndex) return null;
            if (_inMemory)
            {
                return _thumbNails[i];
            }
            Bitmap b = Original(i);
            Bitmap smaller = (Bitmap)b.GetThumbnailImage(WidthThumb, HeightThumb, null, IntPtr.Zero);
            b.Dispose();
            return smaller;
        }
    }
}
