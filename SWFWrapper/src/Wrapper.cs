/*
 * Creates one FlashMovie per Wrapper, initializes its library, and hands that same instance to
 * every caller of the property.
 */
using SWFScout;

namespace SWFWrapper
{
    public class Wrapper
    {
        private FlashMovie _movie;

        
        public Wrapper()
        {
            _movie = new FlashMovieClass();
            // Runs in the constructor, before any caller can reach the movie through the property.
            _movie.InitLibrary("licensee@licensing.example", "LICENSE-KEY-PLACEHOLDER");
        }

        public FlashMovie GetFlashMovie
        {
            get
            {
                return _movie;
            }
        }
    }
}
