using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel.Description;

namespace RALVIDOR.Base
{
    /// <summary>
    /// The data contract serializer of an operation, given the operation's known types (its
    /// contract's [ServiceKnownType]). Mono's WCF hands the serializer of a synchronous operation
    /// none of them, so a DriverStationConfig where the contract names IDriverStationConfig is
    /// neither written nor read; on .NET they are already in the list.
    /// </summary>
    public class KnownTypesSerializerOperationBehavior : DataContractSerializerOperationBehavior
    {
        /// <summary>
        /// Operation
        /// </summary>
        private readonly OperationDescription operation;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="operationParam">Operation</param>
        public KnownTypesSerializerOperationBehavior(OperationDescription operationParam)
            : base(operationParam)
        {
            this.operation = operationParam;
        }

        /// <summary>
        /// Gives each operation of the contract that has known types this serializer behavior in
        /// place of the default one. Host and client both call it before they open.
        /// </summary>
        /// <param name="contract">Contract of a service host's or channel factory's endpoint</param>
        public static void Apply(ContractDescription contract)
        {
            foreach (OperationDescription operationItem in contract.Operations.Where(o => o.KnownTypes.Count > 0))
            {
                operationItem.Behaviors.Remove<DataContractSerializerOperationBehavior>();
                operationItem.Behaviors.Add(new KnownTypesSerializerOperationBehavior(operationItem));
            }
        }

        /// <summary>
        /// Create serializer
        /// </summary>
        public override XmlObjectSerializer CreateSerializer(Type type, string name, string ns, IList<Type> knownTypes)
        {
            return base.CreateSerializer(type, name, ns, knownTypes.Union(this.operation.KnownTypes).ToList());
        }
    }
}
