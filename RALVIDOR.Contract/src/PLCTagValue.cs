/*
 * Pairs a client handle with a tag value, both held as untyped objects.
 */
using Newtonsoft.Json;
using Prism.Mvvm;

namespace RALVIDOR.Contract
{
    public class PLCTagValue
    {
        public PLCTagValue() 
        {
            
        }

        public object ClientHandle { get; set; }

        public object Value { get; set; }


    }
}
