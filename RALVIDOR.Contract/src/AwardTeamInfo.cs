/*
 * Holds a team's number and nickname, set through the constructor and still publicly writable
 * afterwards.
 */
namespace RALVIDOR.Contract
{
    public class AwardTeamInfo
    {
        public int Number { get; set; }
        public string Nickname { get; set; }

        public AwardTeamInfo(int numberP, string nicknameP)
        {
            this.Number = numberP;
            this.Nickname = nicknameP;
        }
    }
}
