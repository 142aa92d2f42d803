/*
 * Holds one alliance's round-robin standing as serializable data: ranking position and change, six
 * sort values, a finals record, and a wins/losses/ties record in which ties is always derived. The
 * SFWins and SFLosses setters recompute ties as SFPlayed minus wins minus losses, so SFPlayed must
 * be assigned first; setting it afterwards leaves ties stale.
 */
using System;
using System.Runtime.Serialization;

using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Contract {
	[Serializable]
	public class AllianceRoundRobinRanking {
		private int sfWins = 0;
		private int sfLosses = 0;
		private int sfTies = 0;
		private int allianceNum = 0;
		private string allianceName;
		private int sfRank = 0;
		private RankingChangeType rankChange;
		private int sfPlayed = 0;
		/// <summary>
		/// The six sort values are only stored; nothing in this class compares or orders by them.
		/// </summary>
		private decimal sfSort1 = 0m;
		private decimal sfSort2 = 0m;
		private decimal sfSort3 = 0m;
		private decimal sfSort4 = 0m;
		private decimal sfSort5 = 0m;
		private decimal sfSort6 = 0m;
		private int finalWins = 0;
		private int finalLosses = 0;
		
		[DataMember]
		public int AllianceNumber {
			get { return this.allianceNum; }
			set { this.allianceNum = value; }
		}
		[DataMember]
		public string AllianceName {
			get { return this.allianceName; }
			set { this.allianceName = value; }
		}
		[DataMember]
		public int SFRank {
			get { return this.sfRank; }
			set { this.sfRank = value; }
		}
		[DataMember]
		public RankingChangeType SFRankChange {
			get { return this.rankChange; }
			set { this.rankChange = value; }
		}
		[DataMember]
		public int SFPlayed {
			get { return this.sfPlayed; }
			set { this.sfPlayed = value; }
		}
        [DataMember]
        public decimal SFSort1 {
			get { return this.sfSort1; }
			set { this.sfSort1 = value; }
		}
        [DataMember]
        public decimal SFSort2 {
			get { return this.sfSort2; }
			set { this.sfSort2 = value; }
		}
        [DataMember]
        public decimal SFSort3 {
			get { return this.sfSort3; }
			set { this.sfSort3 = value; }
		}
        [DataMember]
        public decimal SFSort4 {
			get { return this.sfSort4; }
			set { this.sfSort4 = value; }
		}
        [DataMember]
        public decimal SFSort5 {
			get { return this.sfSort5; }
			set { this.sfSort5 = value; }
		}
        [DataMember]
        public decimal SFSort6 {
			get { return this.sfSort6; }
			set { this.sfSort6 = value; }
		}
		[DataMember]
		public int SFWins {
			get { return this.sfWins; }
			// Example: SFPlayed 10, then SFWins 6 gives ties 4 until SFLosses 3 arrives and ties
			// becomes 1. Nothing clamps the result, so wins plus losses above played yields
			// negative ties.
			set { this.sfWins = value; this.SFTies = this.SFPlayed - this.SFWins - this.SFLosses; }
		}
		[DataMember]
		public int SFLosses {
			get { return this.sfLosses; }
			set { this.sfLosses = value; this.SFTies = this.SFPlayed - this.SFWins - this.SFLosses; }
		}
        [DataMember]
        public int SFTies {
			get { return this.sfTies; }
			// Private setter: ties change only through the SFWins and SFLosses setters.
			private set { this.sfTies = value; }
        }
        [DataMember]
        public int FinalsWins {
			get { return this.finalWins; }
			set { this.finalWins = value; }
		}
        [DataMember]
        public int FinalsLosses {
			get { return this.finalLosses; }
			set { this.finalLosses = value; }
		}
	}
}
