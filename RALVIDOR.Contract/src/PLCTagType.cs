using System;
using Newtonsoft.Json;
using Prism.Mvvm;

namespace RALVIDOR.Contract
{
    /// <summary>
    /// Defines the <see cref="PLCTagType" />
    /// </summary>
    public class PLCTagType
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="PLCTagType"/> class.
        /// </summary>
        public PLCTagType() 
        {
            
        }


        /// <summary>
        /// Gets or sets the DataType
        /// </summary>
        public Type DataType { get; set; }

        /// <summary>
        /// Gets or sets the ClientHandle
        /// </summary>
        public object ClientHandle { get; set; }

        /// <summary>
        /// Gets or sets the ItemName
        /// </summary>
        public string ItemName { get; set; }
    }
}
