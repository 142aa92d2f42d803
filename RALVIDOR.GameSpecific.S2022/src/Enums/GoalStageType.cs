namespace RALVIDOR.GameSpecific.S2022.Enums
{
    /// <summary>
    /// Match period a goal-scoring block belongs to.
    /// </summary>
    public enum GoalStageType
    {
        Auto = 0,
        Teleop = 1
    }
}
