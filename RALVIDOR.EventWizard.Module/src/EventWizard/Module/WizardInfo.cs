using RALVIDOR.Base.Enums;

namespace RALVIDOR.Contract
{
    /// <summary>
    /// One step of the event wizard as listed in the navigation. Two instances are equal when they
    /// name the same Step, so LinkedList.Find(new WizardInfo { Step = x }) finds the listed step.
    /// </summary>
    public class WizardInfo
    {
        public WizardStep Step { get; set; }

        public int StepNumber { get; set; }

        public string Title { get; set; }

        public string Instructions { get; set; }

        public override bool Equals(object obj)
        {
            return obj is WizardInfo other && other.Step == Step;
        }

        public override int GetHashCode()
        {
            return Step.GetHashCode();
        }
    }
}
