/*
 * Pairs a key with display text; deriving from Java.Lang.Object lets instances be handed to
 * Android APIs that take Java objects.
 */
using Android.Runtime;

namespace DTOLibrary
{
    public class LookupValue : Java.Lang.Object
    {
        public LookupValue(int key, string text)
        {
            Key = key;
            Text = text;
        }

        public int Key { get; set; }
        public string Text { get; set; }
    }
}
