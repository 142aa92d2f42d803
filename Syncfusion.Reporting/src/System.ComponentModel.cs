/*
 * Declares internal classes named after component-model attributes and helpers. The attribute
 * constructors take a flag and discard it, so applying them records nothing. InstanceDescriptor
 * keeps either a constructor or a method, together with the argument array.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Reflection;
using System.Security.Cryptography;
using Newtonsoft.Json.Serialization;

namespace Syncfusion.Reporting
{
    internal class ExpandableObjectConverter
    {
        public ExpandableObjectConverter()
        {
        }
    }

    internal class BrowsableAttribute : System.Attribute
    {
        public BrowsableAttribute(bool prop)
        {
        }
    }

    internal class BindableAttribute : System.Attribute
    {
        public BindableAttribute(bool prop)
        {
        }
    }

    internal class MergablePropertyAttribute : System.Attribute
    {
        public MergablePropertyAttribute(bool prop)
        {
        }
    }

    internal class NotifyParentPropertyAttribute : System.Attribute
    {
        public NotifyParentPropertyAttribute(bool prop)
        {
        }
    }

    internal class InstanceDescriptor
    {
        System.Reflection.ConstructorInfo constructorInfo;
        System.Reflection.MethodInfo methodInfo;
        object[] v;

        public InstanceDescriptor(System.Reflection.ConstructorInfo constructorInfo, object[] v)
        {
            this.constructorInfo = constructorInfo;
            this.v = v;
        }

        /// <summary>
        /// Only methodInfo is set here, so constructorInfo stays null. The other constructor does
        /// the reverse.
        /// </summary>
        public InstanceDescriptor(System.Reflection.MethodInfo methodInfo, object[] v)
        {
            this.methodInfo = methodInfo;
            this.v = v;
        }
    }
}
