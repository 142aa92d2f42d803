/*
 * Requests showing one award by id and series, optionally revealing the winner.
 */
using System;
using RALVIDOR.Common.Base.Enums;
namespace RALVIDOR.Contract {
	public class AudienceShowAwardAssignment {
		public Guid RALVIDORAwardId { get; set; }
		public int Series { get; set; }
		public bool RevealWinner { get; set; }
	}
}
