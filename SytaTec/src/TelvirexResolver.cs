/*
 * Makes data contract serialization write and read CGenericEvent under a fixed type name and
 * namespace, in both directions, and hands every other type to the known-type resolver. The
 * namespace has the data contract default form, schemas URI plus CLR namespace, but the name is
 * the full CLR type name rather than the short one.
 */
using System;
using System.ServiceModel.Activation;
using System.Runtime.Caching;

using System.ServiceModel;
using System.Xml;

using System.Runtime.Serialization;


namespace SytaTec
{
    public class TelvirexResolver : DataContractResolver
    {
     public override bool TryResolveType(Type dataContractType, Type declaredType, DataContractResolver knownTypeResolver, out XmlDictionaryString typeName, out XmlDictionaryString typeNamespace)
     {
        if (dataContractType == typeof(Telvirex.TWS.GenericClass.CGenericEvent))
        {
           // A fresh dictionary per call supplies the XmlDictionaryString values the out
           // parameters need.
           XmlDictionary dictionary = new XmlDictionary();
           typeName = dictionary.Add("Telvirex.TWS.GenericClass.CGenericEvent");
           typeNamespace = dictionary.Add("http://schemas.datacontract.org/2004/07/Telvirex.TWS.GenericClass");
           return true;
        }
        // Otherwise, use the default mechanism.
        return knownTypeResolver.TryResolveType(dataContractType, declaredType, null, out typeName, out typeNamespace);
        
     }

     public override Type ResolveName(string typeName, string typeNamespace, Type declaredType, DataContractResolver knownTypeResolver)
     {
        // Both name and namespace must match exactly; otherwise the default lookup decides.
        if (typeName == "Telvirex.TWS.GenericClass.CGenericEvent" && typeNamespace == "http://schemas.datacontract.org/2004/07/Telvirex.TWS.GenericClass")
        {
           return typeof(Telvirex.TWS.GenericClass.CGenericEvent);
        }
        // Otherwise, use the default mechanism.
        return knownTypeResolver.ResolveName(typeName, typeNamespace, declaredType, null);
     }
    }

}
