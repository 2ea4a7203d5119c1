using System;

namespace GameLogic
{
    /// <summary>
    /// One saved setting: read from PlayerPrefs when made, written there each time it is set.
    /// </summary>
    public class Setting<T>
    {
        private readonly string Key;
        private readonly Action<string, T> Write;
        private T CurrentValue;

        public Setting(string key, T defaultValue, Func<string, T, T> read, Action<string, T> write)
        {
            Key = key;
            Write = write;
            CurrentValue = read(key, defaultValue);
        }

        public T Value
        {
            get
            {
                return CurrentValue;
            }
            set
            {
                CurrentValue = value;
                Write(Key, value);
            }
        }
    }
}
