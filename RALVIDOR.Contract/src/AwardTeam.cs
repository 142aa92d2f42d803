/*
 * Team details for award display: number, name, location fields, and sponsors as one string.
 */
namespace RALVIDOR.Contract {
	public class AwardTeam {

        public int Number { get; set; }
        public string Name { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string Sponsors { get; set; }

    }
}
