namespace DefaultNamespace.Survival.Ai.Enemy
{
    /// <summary>
    /// A node in an enemy's behaviour sequence: an Id plus the next step id for each outcome.
    /// Transitions left out of a constructor default to 0.
    /// </summary>
    public class Step
    {
        public int Id;
        public int TranstionWhenDone;
        public int TranstionWhenFail;
        public int TranstionWhenAddAction;

        public Step(int id, int transtionWhenDone)
        {
            this.Id = id;
            this.TranstionWhenDone = transtionWhenDone;
        }

        public Step(int id, int transtionWhenDone, int transtionWhenFail)
        {
            this.Id = id;
            this.TranstionWhenDone = transtionWhenDone;
            this.TranstionWhenFail = transtionWhenFail;
        }

        public Step(int id, int transtionWhenDone, int transtionWhenFail, int transtionWhenAddAction)
        {
            this.Id = id;
            this.TranstionWhenDone = transtionWhenDone;
            this.TranstionWhenFail = transtionWhenFail;
            this.TranstionWhenAddAction = transtionWhenAddAction;
        }
    }
}
