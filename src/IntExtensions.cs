/// <summary>
/// Pads values below ten with a zero: 7 gives "07", 12 gives "12".
/// </summary>
public static class IntExtensions {
    public static string ToTime(this int i) {
        if (i < 10) {
            return "0" + i;
        }
        return string.Empty + i;
    }
}
