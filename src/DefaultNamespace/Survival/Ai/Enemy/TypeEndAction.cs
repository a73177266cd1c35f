namespace DefaultNamespace.Survival.Ai.Enemy
{
    /// <summary>How an enemy's action ended: picks the step's transition.</summary>
    public enum TypeEndAction
    {
        Done,
        Fail,
        AddAction
    }
}
