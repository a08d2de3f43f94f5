/*
 * Process-wide static values: two integers taken from NumberCatalog by fixed keys, set no later
 * than the first read of any field here, and nine string slots that start null until some code
 * assigns them.
 */
#pragma warning disable


namespace IntegradorNFCE.Internal
{
    internal sealed class ConfigurationValues
    {
        internal static int NumericCodeFirst = NumberCatalog.Get(148);
        internal static int NumericCodeSecond = NumberCatalog.Get(152);
        internal static string SettingSlot1;
        internal static string SettingSlot2;
        internal static string SettingSlot3;
        internal static string SettingSlot4;
        internal static string SettingSlot5;
        internal static string SettingSlot6;
        internal static string SettingSlot7;
        internal static string SettingSlot8;
        internal static string SettingSlot9;
    }
}
