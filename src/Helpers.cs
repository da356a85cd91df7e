using System;
using System.Globalization;
using UnityEngine;

public static class Helpers
{
    /// <summary>
    /// 1234567 gives "1,234,567".
    /// </summary>
    public static string GetStringWithCommas(int value)
    {
        return value.ToString("#,##0", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Text that is not a whole number is returned as it is.
    /// </summary>
    public static string GetStringWithCommas(string value)
    {
        int parsed;
        return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out parsed) ? GetStringWithCommas(parsed) : value;
    }

    /// <summary>
    /// NGUI colour markup: [rrggbb]text[-].
    /// </summary>
    public static string GetColoredString(Color32 color, string text)
    {
        return string.Format("[{0:x2}{1:x2}{2:x2}]{3}[-]", color.r, color.g, color.b, text);
    }

    public static string GetTagByCoin(CoinType coin)
    {
        return coin == CoinType.GOLD ? " :gold: " : " :cash: ";
    }

    public static string GetAmountColored(CoinType coin, int amount)
    {
        return GetColoredString(coin == CoinType.GOLD ? SaveManager.Colors.COLOR_GOLD : SaveManager.Colors.COLOR_CASH, GetStringWithCommas(amount));
    }

    public static void DebugLogTime(DateTime start, string label)
    {
        Debug.Log(label + " took " + (DateTime.Now - start).TotalMilliseconds + " ms");
    }

    /// <summary>
    /// Opens the mail client through a mailto link.
    /// </summary>
    public static void SendEmail(string to, string subject, string body)
    {
        Application.OpenURL("mailto:" + to + "?subject=" + Uri.EscapeDataString(subject) + "&body=" + Uri.EscapeDataString(body));
    }

    public class PlayerCareer
    {
    }
}
