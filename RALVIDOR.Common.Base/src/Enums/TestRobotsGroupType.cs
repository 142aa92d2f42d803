namespace RALVIDOR.Common.Base.Enums
{
    public enum TestRobotsGroupType
    {
        /// <summary>
        /// Value n covers robots n*10+1 to n*10+6; for example, 2 is TestRobotsGroup21_26.
        /// </summary>
        TestRobotsGroup1_6 = 0,
        TestRobotsGroup11_16 = 1,
        TestRobotsGroup21_26 = 2,
        TestRobotsGroup31_36 = 3,
        TestRobotsGroup41_46 = 4,
        TestRobotsGroup51_56 = 5
    }
}
