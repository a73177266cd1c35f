/*
 * One node of the step table that BaseEnemyManager.OnActionDone walks. Id names the step, and each
 * Transition field holds the Id of the next step after a Done, Fail or AddAction result.
 * Transitions left out of a constructor stay 0, which is the entry step. For example, new Step(3,
 * 4) sends a Fail back to step 0.
 */
namespace DefaultNamespace.Survival.Ai.Enemy
{
    public class Step
    {
        public int Id;
        public int TransitionWhenDone;
        public int TransitionWhenFail;
        public int TransitionWhenAddAction;

        public Step(int id, int transitionWhenDone)
        {
            this.Id = id;
            this.TransitionWhenDone = transitionWhenDone;
        }

        public Step(int id, int transitionWhenDone, int transitionWhenFail)
        {
            this.Id = id;
            this.TransitionWhenDone = transitionWhenDone;
            this.TransitionWhenFail = transitionWhenFail;
        }

        public Step(int id, int transitionWhenDone, int transitionWhenFail, int transitionWhenAddAction)
        {
            this.Id = id;
            this.TransitionWhenDone = transitionWhenDone;
            this.TransitionWhenFail = transitionWhenFail;
            this.TransitionWhenAddAction = transitionWhenAddAction;
        }
    }
}
