/*
 * Holds vibration, graphics level, sensitivity and volume. They are read from the data service in
 * the constructor and written back only when Save is called. SetVibration and SetGraphics toggle
 * or cycle their value and return the new one. NextLanguage moves the localization manager to the
 * next language in its list.
 */
using Acme.Cloud.DataService.Interfaces;
using Acme.Localization.Controllers;

namespace Setting.Models
{
    /// <summary>
    /// The player's settings, loaded from the data service and written back by Save.
    /// </summary>
    public class GameSettings
    {
        private const string SAVED_KEY = "settings.saved";
        private const string VIBRATION_KEY = "settings.vibration";
        private const string GRAPHICS_KEY = "settings.graphics";
        private const string SENSITIVITY_KEY = "settings.sensitivity";
        private const string VOLUME_KEY = "settings.volume";
        private const int GRAPHICS_LEVELS = 3;

        private readonly IDataService _data;
        private readonly LocalizationManager _localization;

        public bool Vibration { get; private set; } = true;
        public int Graphics { get; private set; } = 1;
        public float Sensitivity { get; set; } = 1f;
        public float Volume { get; set; } = 1f;

        public GameSettings(IDataService data, LocalizationManager localization)
        {
            _data = data;
            _localization = localization;

            // The data service answers 0 for a missing key, so the defaults stand until a first Save.
            if (data.GetLong(SAVED_KEY) == 1)
            {
                // Vibration is stored as 1 for on and 0 for off.
                Vibration = data.GetLong(VIBRATION_KEY) == 1;
                Graphics = (int)data.GetLong(GRAPHICS_KEY);
                Sensitivity = data.GetFloat(SENSITIVITY_KEY);
                Volume = data.GetFloat(VOLUME_KEY);
            }
        }

        public bool SetVibration()
        {
            return Vibration = !Vibration;
        }

        /// <summary>Cycles the graphics level 0 → 1 → 2 → 0.</summary>
        public int SetGraphics()
        {
            return Graphics = (Graphics + 1) % GRAPHICS_LEVELS;
        }

        public void NextLanguage()
        {
            var languages = _localization.Languages;
            // Wraps from the last language to the first: with 3 languages and the current one at
            // index 2, (2 + 1) % 3 gives 0. If the current language isn't in the list, IndexOf
            // returns -1, which selects index 0.
            _localization.Language = languages[(languages.IndexOf(_localization.Language) + 1) % languages.Count];
        }

        public void Save()
        {
            // Writing the saved flag makes the next construction load these keys instead of
            // keeping the defaults.
            _data.SetLong(SAVED_KEY, 1);
            _data.SetLong(VIBRATION_KEY, Vibration ? 1 : 0);
            _data.SetLong(GRAPHICS_KEY, Graphics);
            _data.SetFloat(SENSITIVITY_KEY, Sensitivity);
            _data.SetFloat(VOLUME_KEY, Volume);
        }
    }
}
