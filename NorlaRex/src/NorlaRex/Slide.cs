/*
 * Records one slide's image file, movie path, duration and index; the constructor rejects an image
 * path that does not exist with an ArgumentException, while the movie path and duration are stored
 * unchecked.
 */
using System;
using System.IO;

namespace NorlaRex
{
    class Slide
    {
        private double _duration;
        private string _fullpathMovie;
        private FileInfo _fi;
        private int _memindex;

        public Slide(string fullpathImg, string fullpathMovie, double duration, int index)
        {
            _fi = new FileInfo(fullpathImg);
            _memindex = index;
            // Existence is checked only here; a file removed later still yields its Name and
            // ImgPath.
            if (_fi.Exists)
            {
                _duration = duration;
                _fullpathMovie = fullpathMovie;
                return;
            }
            else
            {
                string msg = "Slide.Path| Slide Image does not exist:<" + fullpathImg + ">";
                throw new ArgumentException(msg);
            }
        }

        public string Name
        {
            get { return _fi.Name; }
        }

        public string ImgPath
        {
            get { return _fi.FullName; }
        }

        public string MoviePath
        {
            get { return _fullpathMovie; }
        }
        public double Duration
        {
            get { return _duration; }
        }

        public int ImageIndex
        {
            get { return _memindex; }
        }

    }
}
