using System;

namespace IxneDor.Interfaces
{
    /// <summary>
    /// Saves and loads the user's settings, one entry for each value of a settings enumeration.
    /// </summary>
    public interface ISettingsService
    {
        /// <summary>
        /// Loads the object saved under the key; the default of <typeparamref name="T"/> when nothing is saved.
        /// </summary>
        T LoadData<T>(Enum key);

        /// <summary>
        /// Saves the object under the key.
        /// </summary>
        void SaveData(Enum key, object data);

        /// <summary>
        /// Loads the text saved under the key; null when nothing is saved.
        /// </summary>
        string LoadText(Enum key);

        /// <summary>
        /// Saves the text under the key.
        /// </summary>
        void SaveText(Enum key, string text);
    }
}
