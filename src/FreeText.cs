/*
 * Keeps one static on/off flag that the whole program shares.
 */
namespace CCD
{
    public class FreeText
    {
        /// <summary>
        /// Starts false until something sets it.
        /// </summary>
        private static bool _prt_FreeText;

        //Public accessors for printints
        public static bool prt_FreeText { get => _prt_FreeText; set => _prt_FreeText = value; }
    }
}
