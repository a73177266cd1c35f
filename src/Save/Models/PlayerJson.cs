namespace Save.Models
{
    /// <summary>The player's save; nothing reads it yet.</summary>
    public class PlayerJson
    {
    }
}
