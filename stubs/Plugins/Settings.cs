// Stand-in for the Plugin.Settings package (not served here): the phone's key/value preferences,
// kept in memory.
using System.Collections.Generic;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue);
    }
}

namespace Plugin.Settings
{
    public class CrossSettings : Abstractions.ISettings
    {
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        public static Abstractions.ISettings Current { get; } = new CrossSettings();

        public string GetValueOrDefault(string key, string defaultValue) =>
            _values.TryGetValue(key, out var value) ? value : defaultValue;
    }
}
