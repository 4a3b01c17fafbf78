namespace PopupPlatform
{
    /// <summary>
    /// The text direction the glossary server reports, and the words it reports it with.
    /// </summary>
    public static class BidiTextDirection
    {
        public const int BIDI_DIR_LTR = 0;
        public const int BIDI_DIR_RTL = 1;
        public const int BIDI_DIR_CONTEXTUAL = 2;

        public const string BIDI_CONST_LTR = "ltr";
        public const string BIDI_CONST_RTL = "rtl";
        public const string BIDI_CONST_CONTEXTUAL = "contextual";

        public static int BidiTextDir = BIDI_DIR_LTR;
    }
}
