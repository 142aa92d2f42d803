/*
 * Plain data holder pairing an integer Id with a text Description.
 */
namespace RALVIDOR.Infrastructure.Models
{
    public class MatchSeperation
    {
        public int Id { get; set; }

        public string Description { get; set; }

        public MatchSeperation()
        {
        }
    }
}
