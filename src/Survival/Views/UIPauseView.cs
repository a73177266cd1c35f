/*
 * Stores the pause window's displayed settings and routes its controls' events to the callbacks
 * passed to Listen. The Set methods only update the displayed values without calling back, while
 * the volume and sensitivity change handlers store the new value and then report it, so setting a
 * value from code does not echo back to the listener. Unlisten clears every callback, after which
 * clicks are ignored but slider changes still update the stored values.
 */
using System;
using Survival.Widgets.UI.Group;

namespace Survival.Views
{
    /// <summary>
    /// The pause window: shows the settings and turns its controls' events into the given actions.
    /// </summary>
    public class UIPauseView : UIWindow
    {
        public bool Vibration { get; private set; }
        public int Graphics { get; private set; }
        public float Sensitivity { get; private set; }
        public float Volume { get; private set; }

        private Action _onClose, _onLanguage, _onVibrate, _onGraphics, _onRestore;
        private Action<float> _onVolume, _onSensitivity;

        public void SetVibration(bool value) => Vibration = value;
        public void SetGraphics(int value) => Graphics = value;
        public void SetSensitivity(float value) => Sensitivity = value;
        public void SetVolume(float value) => Volume = value;

        public void Listen(Action onClose, Action<float> onVolume, Action<float> onSensitivity, Action onLanguage,
            Action onVibrate, Action onGraphics, Action onRestore)
        {
            _onClose = onClose;
            _onVolume = onVolume;
            _onSensitivity = onSensitivity;
            _onLanguage = onLanguage;
            _onVibrate = onVibrate;
            _onGraphics = onGraphics;
            _onRestore = onRestore;
        }

        public override void Unlisten()
        {
            _onClose = _onLanguage = _onVibrate = _onGraphics = _onRestore = null;
            _onVolume = _onSensitivity = null;
        }

        public void OnCloseClick() => _onClose?.Invoke();
        public void OnLanguageClick() => _onLanguage?.Invoke();
        public void OnVibrateClick() => _onVibrate?.Invoke();
        public void OnGraphicsClick() => _onGraphics?.Invoke();
        public void OnRestoreClick() => _onRestore?.Invoke();

        /// <summary>
        /// The value is stored before the callback runs, so a listener that reads Volume sees the
        /// new value.
        /// </summary>
        public void OnVolumeChanged(float value)
        {
            Volume = value;
            _onVolume?.Invoke(value);
        }

        public void OnSensitivityChanged(float value)
        {
            Sensitivity = value;
            _onSensitivity?.Invoke(value);
        }
    }
}
