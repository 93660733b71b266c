/*
 * Marks service operation parameters as required in the exported WSDL schemas by setting minOccurs
 * to 1 on their elements. During contract export, each operation's synchronous method parameters
 * are scanned, and every parameter without OptionalAttribute is recorded in a list the two export
 * callbacks share. During endpoint export, that list is matched against the generated schemas, the
 * matching child element under each operation's wrapper element is changed, and the list is
 * cleared. The runtime contract-behavior hooks are empty, so the attribute only affects metadata.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.Reflection;
using System.Xml.Schema;
using System.Xml;

[AttributeUsage(AttributeTargets.Interface)]
public class RequiredParametersBehaviorAttribute : Attribute, IContractBehavior, IWsdlExportExtension
{
    /// <summary>
    /// Locates one required parameter in the generated schema by namespace, operation name and
    /// message part name.
    /// </summary>
    private class RequiredParameterInfo
    {
        private string _namespaceName;
        private string _operationName;
        private string _partName;

        public string GetNamespaceName()
        {
            return _namespaceName;
        }

        public void SetNamespaceName(string value)
        {
            _namespaceName = value;
        }

        public string GetOperationName()
        {
            return _operationName;
        }

        public void SetOperationName(string value)
        {
            _operationName = value;
        }

        public string GetPartName()
        {
            return _partName;
        }

        public void SetPartName(string value)
        {
            _partName = value;
        }

        /// <summary>
        /// The wrapper element takes the operation's name within the part's namespace, e.g.
        /// operation "Add" in namespace ns gives {ns}Add.
        /// </summary>
        public XmlQualifiedName GetQualifiedName()
        {
            return new XmlQualifiedName(GetOperationName(), GetNamespaceName());
        }
    }

    /// <summary>
    /// ExportContract fills this list, and ExportEndpoint reads it and then sets it back to null.
    /// </summary>
    private List<RequiredParameterInfo> _requiredParameters;

    /// <summary>
    /// The contract-behavior hooks stay empty; implementing IContractBehavior lets the attribute
    /// attach to the contract so the WSDL exporter sees its export methods.
    /// </summary>
    void IContractBehavior.AddBindingParameters(ContractDescription contractDescription, ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
    { }

    void IContractBehavior.ApplyClientBehavior(ContractDescription contractDescription, ServiceEndpoint endpoint, ClientRuntime clientRuntime)
    { }

    void IContractBehavior.ApplyDispatchBehavior(ContractDescription contractDescription, ServiceEndpoint endpoint, DispatchRuntime dispatchRuntime)
    { }

    void IContractBehavior.Validate(ContractDescription contractDescription, ServiceEndpoint endpoint)
    { }

    void IWsdlExportExtension.ExportContract(WsdlExporter exporter, WsdlContractConversionContext context)
    {
        // Recreated on every contract export so entries from an earlier export are not carried
        // over.
        _requiredParameters = new List<RequiredParameterInfo>();

        // Identify all required parameters for each operation
        foreach (OperationDescription operation in context.Contract.Operations)
        {
            var inputMessage = operation.Messages.Where(m => m.Direction == MessageDirection.Input).First();
            var parameters = operation.SyncMethod.GetParameters();
            // Index i selects both the method parameter and the body part, which relies on the
            // parts following the parameter order one to one.
            for (int i = 0; i < parameters.Length; i++)
            {
                // Check that the attribute is not defined
                if (parameters[i].GetCustomAttributes(typeof(OptionalAttribute), false).Length == 0)
                {
                    // For parameter "b" of operation "Add", this records the part's namespace,
                    // "Add" and "b".
                    var info = new RequiredParameterInfo();
                    info.SetNamespaceName(inputMessage.Body.Parts[i].Namespace);
                    info.SetOperationName(operation.Name);
                    info.SetPartName(inputMessage.Body.Parts[i].Name);
                    _requiredParameters.Add(info);
                }
            }
        }
    }

    void IWsdlExportExtension.ExportEndpoint(WsdlExporter exporter, WsdlEndpointConversionContext context)
    {
        // Without a prior ExportContract, or after the list was used by an earlier endpoint,
        // nothing is changed.
        if (_requiredParameters == null)
        {
            return;
        }
        foreach (var required in _requiredParameters)
        {
            // For each schema defined for this namespace...
            foreach (XmlSchema schema in exporter.GeneratedXmlSchemas.Schemas(required.GetNamespaceName()))
            {
                // We get the detailed definition of this parameter in the generated metadata
                var wrapperElement = schema.Elements[required.GetQualifiedName()] as XmlSchemaElement;
                // The wrapper is expected to have a complex type whose content is a sequence with
                // one element per parameter.
                var parameters = (wrapperElement.ElementSchemaType as XmlSchemaComplexType).Particle as XmlSchemaSequence;

                foreach (var it in parameters.Items)
                {
                    var element = it as XmlSchemaElement;
                    if (element.Name == required.GetPartName())
                    {
                        // Both the number and its string form are set, so an element exported as
                        // optional is written with minOccurs="1".
                        element.MinOccurs = 1;
                        element.MinOccursString = "1";
                        break;
                    }
                }
            }
        }

        // Cleared so the entries are applied only once, until ExportContract builds the list
        // again.
        _requiredParameters = null;
    }
}
