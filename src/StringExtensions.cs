/// <summary>
/// Returns the text row for key s in the current language, with each # turned into a newline.
/// </summary>
public static class StringExtensions {
    public static string t(this string s) {
        return GoogleFu.Testi.Instance.GetRow(s).GetStringData(GlobalManager.instance.languageCode).Replace("#", "\n");
    }
}
