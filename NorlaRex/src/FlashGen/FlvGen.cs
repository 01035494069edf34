/*
 * Converts one or more source videos into a single FLV by running ffmpeg from the bin folder under
 * appdir. When the list holds more than one source, each is first transcoded to an MPEG-2 program
 * stream, and their bytes are appended one after another into a ".tot.mpg" file named after the
 * first source. That merged file then replaces entry 0 of the list. The final ffmpeg run turns
 * whatever sourcefile[0] names into an FLV at the requested size and 15 fps. Each ffmpeg call
 * blocks until the process exits, and the caller's ArrayList is changed in place.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.IO;
using System.Drawing;

namespace FlashGen
{
    class FlvGen
    {
        /// <summary>
        /// Output FLV path, passed as the last argument of the final ffmpeg run.
        /// </summary>
        private string dest_flv;
        /// <summary>
        /// Source paths as strings; one entry is converted directly, while several are merged first
        /// and entry 0 is overwritten.
        /// </summary>
        private ArrayList sourcefile;
        /// <summary>
        /// Concatenated directly with "bin\ffmpeg.exe", so it must end with a path separator.
        /// </summary>
        private string appdir;
        private int flvWidth;
        private int flvHeight;

        public FlvGen(string dest_flv, ArrayList sourcefile, string appdir, Size flvsize)
        {
            this.dest_flv = dest_flv;
            this.sourcefile = sourcefile;
            this.appdir = appdir;
            flvWidth = flvsize.Width;
            flvHeight = flvsize.Height;
        }

        public void CreateFlv()
        {
            // A single source skips the merge; an empty list reaches sourcefile[0] below, which
            // throws ArgumentOutOfRangeException.
            if(sourcefile.Count > 1)
            {
                string destfile;
                BinaryReader br;
                BinaryWriter bw;
                FileInfo fi;
                Stream fs;
                // For example, a first source "a.avi" gives the merged file "a.avi.tot.mpg".
                string destfile2 = sourcefile[0] + ".tot.mpg";
                bw = new BinaryWriter(File.Create(destfile2));
                int a = 0;
                foreach(string sourcefile2 in sourcefile)
                {
                    destfile = sourcefile2 + ".mpg";
                    Process p = new Process();
                    p.StartInfo.UseShellExecute = false;
                    p.StartInfo.CreateNoWindow = true;
                    p.StartInfo.FileName = appdir + @"bin\ffmpeg.exe";
                    // Every part gets the same codecs, audio rate, bitrate and frame rate, so
                    // their MPEG streams can be appended byte for byte.
                    p.StartInfo.Arguments = string.Format(" -i \"{0}\" -y -f mpeg -vcodec mpeg2video -acodec mp3 -ar 22050 -ab 32k -r 30 \"{1}\" ", sourcefile2, destfile);
                    p.Start();
                    // Waits for ffmpeg to exit, so the .mpg is read only once it is complete.
                    p.WaitForExit();
                    p.Close();
                    // Opening throws when ffmpeg wrote no .mpg; the conversion then fails with
                    // that error.
                    try
                    {
                        fi = new FileInfo(destfile);
                        fs = new FileStream(destfile, FileMode.Open);
                        br = new BinaryReader(fs);
                        byte[] tempa = br.ReadBytes((int)fi.Length);
                        br.Close();
                        // The offset a stays 0, so each whole .mpg file is appended.
                        bw.Write(tempa, a, tempa.Length);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Could not convert " + sourcefile2 + " to MPEG.", ex);
                    }

                 }
                 bw.Close();
                 // The FLV step below reads entry 0, so it now converts the merged file.
                 sourcefile[0] = destfile2;

            }

            Process p2 = new Process();
            p2.StartInfo.FileName = appdir + @"bin\ffmpeg.exe";
            p2.StartInfo.CreateNoWindow = true;
            p2.StartInfo.UseShellExecute = false;
            if(!File.Exists((string)sourcefile[0])) throw new Exception("video is missing");
            // The size placeholders are filled from the constructor's Size; for example, 320x240
            // gives "-s 320x240".
            p2.StartInfo.Arguments = string.Format(" -i \"{0}\" -y -v -v -ar 22050 -acodec mp3 -f flv -vcodec flv -s {2}x{3} -r 15 \"{1}\" ", sourcefile[0], dest_flv, flvWidth, flvHeight);
            p2.Start();
            // Returns only when ffmpeg has written the FLV.
            p2.WaitForExit();
            p2.Close();

        }
    }
}
