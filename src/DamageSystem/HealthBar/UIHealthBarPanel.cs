namespace DamageSystem.HealthBar
{
    /// <summary>An enemy's health bar: keeps its value and shows while available.</summary>
    public class UIHealthBarPanel
    {
        private bool _available;

        public float Value { get; private set; }
        public bool IsShown { get; private set; }

        public bool AvailableToShow
        {
            get => _available;
            set => IsShown = _available = value;
        }

        public void Show(bool show) => IsShown = show && _available;

        public void SetNormalizedValue(float value) => Value = value;
    }
}
