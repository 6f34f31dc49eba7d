using System.Globalization;
using System.Text;

namespace WelreTro.Utils
{
    /// <summary>
    /// Picks texts for the interface language. Callers pass the same text in two languages; the
    /// second one is the Vietnamese (or other) text.
    /// </summary>
    public static class LocalizeHelper
    {
        private static readonly NumberFormatInfo enUSNumberFormatInfo = new CultureInfo("en-US", false).NumberFormat;

        /// <summary>
        /// True when the interface language is Vietnamese (Program sets it at start).
        /// </summary>
        public static bool Vietnamese { get; set; }

        public static NumberFormatInfo EnUSNumberFormatInfo
        {
            get { return enUSNumberFormatInfo; }
        }

        /// <summary>
        /// Returns textB when the language is Vietnamese, else textA. An empty choice falls back
        /// to the other text.
        /// </summary>
        public static string GetText(string textA, string textB)
        {
            string text = Vietnamese ? textB : textA;
            if (string.IsNullOrEmpty(text))
            {
                text = Vietnamese ? textA : textB;
            }
            return text;
        }

        /// <summary>
        /// Removes the Vietnamese diacritics: "Đà Nẵng" gives "Da Nang".
        /// </summary>
        public static string ToUnsign(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            string decomposed = text.Normalize(NormalizationForm.FormD);
            StringBuilder builder = new StringBuilder(decomposed.Length);
            foreach (char c in decomposed)
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                {
                    builder.Append(c);
                }
            }
            return builder.ToString().Normalize(NormalizationForm.FormC).Replace('đ', 'd').Replace('Đ', 'D');
        }
    }
}
