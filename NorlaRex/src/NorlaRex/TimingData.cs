/*
 * Holds a recording's timeline as Slide entries and saves it to or loads it from a
 * semicolon-separated text file. Read replaces the list, rebasing each image and movie name onto
 * the folder of the file it reads. It also records each image's position among that folder's .jpeg
 * files as ordered by ImageDir.ByName. Remove with no argument drops the last entry.
 */
using System;
using System.IO;
using System.Collections;

namespace NorlaRex
{
    /// <summary>
    /// Ordered list of Slide entries. The list order is the playback order used by Write and
    /// MovieLength.
    /// </summary>
    internal class TimingData
    {
        /// <summary>
        /// Set by Read to the loaded file's folder, with a trailing backslash.
        /// </summary>
        private string _self_dir;
        private string _self_name;
        private ArrayList slides = new ArrayList();

        public TimingData() {}

        public void Add(Slide s)
        {
            slides.Add(s);
        }

        public int Count
        {
            get
            {
                return slides.Count;
            }
        }

        /// <summary>
        /// Exact, case-sensitive match on Slide.Name; stops at the first hit.
        /// </summary>
        public bool isUsed(string name)
        {
            foreach(Slide s in slides)
            {
                if(s.Name == name)
                {
                    return true;
                }
            }
            return false;
        }
        
        public int MovieLength
        {
            get
            {
                // Durations are summed as double and truncated on return; for example, 1.6 + 1.6 =
                // 3.2 gives 3.
                double ret = 0;
                foreach(Slide s in slides)
                {
                    ret = ret + s.Duration;
                }
                return (int) ret;
            }
        }

        public void Remove()
        {
            // An empty list is left unchanged.
            if(slides.Count > 0)
                slides.RemoveAt(slides.Count-1);
        }

        public void Remove(int i)
        {
            // An out-of-range index is ignored: the exception is caught and the list stays as it
            // was.
            try
            {
                slides.RemoveAt(i);
            }
            catch{}
        }

        /// <summary>
        /// Writes one line per slide as "image;duration;movie". The list holds every take, so the
        /// file is written anew.
        /// </summary>
        public void Write(string path)
        {
            string write = "";
            Slide s;
            for(int i = 0; i <= slides.Count-1; i++)
            {
                s = (Slide) slides[i];
                // Duration is written with the current culture's number format, and Read parses it
                // with double.Parse under the current culture.
                string linie = s.ImgPath + ";" + s.Duration + ";" + s.MoviePath + "\n";
                write = write + linie;
            }

            File.WriteAllText(path, write, System.Text.Encoding.UTF8);
        }

        public void Read(string path)
        {
            _self_dir = System.IO.Path.GetDirectoryName(path) + @"\";
            _self_name = System.IO.Path.GetFileName(path);
            
            string[] s = System.IO.File.ReadAllLines(path);

            // The .jpeg files of the loaded file's folder, in ImageDir.ByName order; their names
            // give each slide's index below.
            System.IO.FileInfo[]images = ImageDir.ByName(new System.IO.DirectoryInfo(_self_dir).GetFiles("*.jpeg"));

            ArrayList images1 = new ArrayList();
            foreach(System.IO.FileInfo fi in images)
            {
                images1.Add(fi.Name);
            }
            
            // The previous list is discarded, not extended.
            slides = new ArrayList();
            foreach(string lin in s)
            {
                lin.Trim();
                // Each line needs at least three fields; a line with fewer, including a blank one,
                // makes stmp[2] throw IndexOutOfRangeException.
                string[] stmp = lin.Split(';');
                string firstimg = System.IO.Path.GetFileName(stmp[0]);
                string nextmovie = System.IO.Path.GetFileName(stmp[2]);
                // The value is -1 when the image is not among the folder's .jpeg files.
                int i = images1.IndexOf(firstimg);
                // Only file names are kept from the stored paths, so the slides point into the
                // folder the file was read from.
                slides.Add(new Slide(_self_dir + firstimg, _self_dir + nextmovie, double.Parse(stmp[1]), i));
            }
        }
        public Slide Select(int index)
        {
            // The index is not checked; an out-of-range index throws.
            return (Slide) slides[index];
        }

    }
}
