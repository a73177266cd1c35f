namespace Survival.Views.UIView
{
    /// <summary>
    /// The bank's video cell: charges, whether it can be watched, time to the next charge.
    /// </summary>
    public class UIVideoCell
    {
        public int Charges { get; private set; }
        public bool Active { get; private set; }
        public string Time { get; private set; }

        public void SwitchTimer(int charges) => Charges = charges;
        public void Activate(bool active) => Active = active;
        public void SetTime(string time) => Time = time;
    }
}
