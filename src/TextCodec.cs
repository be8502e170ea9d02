/*
 * Turns encoded strings back into text, by flipping each character's low byte or by reading Base64
 * as UTF-16; the other members do nothing or return fixed defaults.
 */
using System;
using System.Text;

internal class TextCodec {
    internal static void ApplyState(bool state) {
    }

    internal static string InvertCharacters(string text) {
        string result = "";
        int index = 0;
        while (index < text.Length) {
            // The cast keeps only the low byte, so 'A' (65) becomes 190 and any higher bits are
            // dropped.
            result = result + ((char)(255 - (byte)text[index])).ToString();
            index = index + 1;
        }
        return result;
    }

    internal static string DecodeBase64Text(string text) {
        byte[] bytes = Convert.FromBase64String(text);
        return Encoding.Unicode.GetString(bytes, 0, bytes.Length);
    }

    internal static int GetDefaultCount() {
        return 0;

    }

    internal static object GetDefaultValue() {
        return null;
    }

    internal static void Reset() {

    }
}
