/*
 * Supplies the web host service name as a fixed string; every read returns the same constant.
 */
using RALVIDOR.Contract.Interfaces;
using System;


namespace RALVIDOR.Contract {
	public class FieldServerWebHostServiceNameProvider : IFieldServerWebHostServiceNameProvider {
		public String ServiceName {
			get { return "RALVIDOR.FieldServer.Web"; }
		}
	}
}
