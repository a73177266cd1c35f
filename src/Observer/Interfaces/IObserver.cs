namespace Observer.Interfaces
{
    /// <summary>A named value shared between classes.</summary>
    public interface IObserver<T>
    {
        T Value { get; set; }
    }
}
