/*
 * Holds one language's strings: a menu name and an ordered word list whose positions are the same
 * in every language, so Word(n) picks the same label in each.
 */
using System.Collections;

namespace NorlaRex
{
    public class LabelText
    {

        private ArrayList _words;
        private string _menulabel;
        private int _index_in_langfile;

        /// <summary>
        /// Takes over the caller's list. Element 0 becomes the menu label and is removed from that
        /// same list, so word 0 is the list's former element 1.
        /// </summary>
        public LabelText(ArrayList al, int i)
        {
            _index_in_langfile = i;
            _menulabel = (string)al[0];
            _words = al;
            _words.RemoveAt(0);
        }

        public string MenuLabel
        {
            get { return _menulabel.Trim(); }
        }

        /// <summary>
        /// An index past the end gives "NoDef:str(i)" instead of throwing; the trim drops the space
        /// that ToString(char) puts before the first word.
        /// </summary>
        public string Word(int i)
        {
            try
            {
                string s =  (string)_words[i];
                return s.Trim();
            }
            catch { return string.Format("NoDef:str({0})", i); }
        }

        public int Index
        {
            get { return _index_in_langfile; }
        }

        public override string ToString()
        {
            string s = "";
            char d = ' ';
            for (int i = 0; i < _words.Count; i++)
            {
                s += d + (string)_words[i];
                d = ';';
            }
            return s;
        }

        public string ToString(char d)
        {
            string s = "";
            char decl = ' ';
            for (int i = 0; i < _words.Count; i++)
            {
                s += decl + (string)_words[i];
                decl = d;
            }
            return s;
        }
    }
}
