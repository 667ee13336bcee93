/*
 * Wraps card encode and decode routines held in custom code. It names a class and method in a
 * CallPointRequest, resolves that to a MethodInfo through CustomCodeManager, and later calls it by
 * reflection with the format, template and credential. The string constructor resolves on every
 * construction. The CustomEnhancement constructor stores resolved methods in static dictionaries
 * keyed by versioned ID, shared by all instances, and pushes any settings XML only when the encode
 * method is first resolved for an ID.
 */
namespace IXLAVO.Integriti.DbObjects
{
    using System;
    using System.Collections.Concurrent;
    using System.Reflection;

    using IXLAVO.CompilerServices;

    /// <summary>
    /// CardDataCodec implementation for the Software type
    /// </summary>
    public class CodeSnippetCardCodec : CardDataCodec
    {
        /// <summary>
        /// Resolved encode entry point; it is null when no matching class or method was found, and
        /// ToCardData then returns false.
        /// </summary>
        private MethodInfo _toCardData;
        private MethodInfo _fromCardData;
        /// <summary>
        /// .ctor
        /// </summary>
        public CodeSnippetCardCodec(string src)
        {
            this._toCardData = this.getMethod(this.createCallPointRequest(src, "ToCardData"));
            this._fromCardData = this.getMethod(this.createCallPointRequest(src, "FromCardData"));
        }

        /// <summary>
        /// Process-wide caches shared by all instances: a new versioned ID triggers fresh lookups,
        /// while a repeated ID reuses the stored MethodInfo.
        /// </summary>
        private static ConcurrentDictionary<CustomEnhancementVersionedID, MethodInfo> __enhancementToCardData_Methods = new ConcurrentDictionary<CustomEnhancementVersionedID, MethodInfo>();
        private static ConcurrentDictionary<CustomEnhancementVersionedID, MethodInfo> __enhancementFromCardData_Methods = new ConcurrentDictionary<CustomEnhancementVersionedID, MethodInfo>();

        /// <summary>
        /// .ctor
        /// </summary>
        public CodeSnippetCardCodec(CustomEnhancement softwareCodecSrc)
        {
            this._toCardData = __enhancementToCardData_Methods
                .GetOrAdd(new CustomEnhancementVersionedID(softwareCodecSrc),
                idArg =>
                {
                    // Runs only inside the encode factory, so settings reach the custom code once
                    // per ID, before that ID's first resolution. GetOrAdd may still run the
                    // factory more than once under concurrent first use, keeping one result.
                    this.setSettings(softwareCodecSrc);
                    return this.getMethod(this.createCallPointRequest(softwareCodecSrc, "ToCardData"));
                });
            this._fromCardData = __enhancementFromCardData_Methods
                .GetOrAdd(new CustomEnhancementVersionedID(softwareCodecSrc),
                idArg => this.getMethod(this.createCallPointRequest(softwareCodecSrc, "FromCardData")));
        }

        /// <summary>
        /// Looks for an optional static SetSettingsXML in the custom code and passes it the
        /// settings text. Any exception from the lookup or the call is discarded, so settings never
        /// stop construction.
        /// </summary>
        private void setSettings(CustomEnhancement src)
        {
            try
            {
                if (!String.IsNullOrWhiteSpace(src.CustomSettingsXML))
                {
                    var setter = this.getMethod(this.createCallPointRequest(src, "SetSettingsXML"));
                    if (setter != null)
                    {
                        setter.Invoke(null, new object[] { src.CustomSettingsXML });
                    }
                }
            }
            catch (Exception)
            { }
        }

        private CallPointRequest createCallPointRequest(string src, string methodName)
        {
            return new CallPointRequest("CardFormat", src, "")
            {
                ClassName = "IXLAVO.Integriti.CustomCardCodec.SoftwareCodec",
                MethodName = methodName
            };
        }

        /// <summary>
        /// None mode wraps the snippet with its usings and namespace via ConstructSource. Default
        /// mode passes the source unchanged with a fixed encryption key. Per-site licensing and
        /// unknown modes throw. Each accepted case names the class as namespace plus class, e.g.
        /// A.B and Codec give A.B.Codec.
        /// </summary>
        private CallPointRequest createCallPointRequest(ICustomEnhancementCodeProvider src, string methodName)
        {
            CallPointRequest request;
            switch (src.EncryptionMode)
            {
                case CustomEnhancementLicenseType.None:
                    request = new CallPointRequest("CardFormat", 
                        CustomCodeManager.ConstructSource(
                                src.Usings,
                                src.CodeNameSpace,
                                src.SrcCode),
                        src.ReferencedAssemblies);
                    break;
                case CustomEnhancementLicenseType.Default:
                    request = new CallPointRequest("CardFormat",
                        src.SrcCode,src.ReferencedAssemblies);
                    request.EncryptionKey = "default";
                    break;
                case CustomEnhancementLicenseType.WithProductKey:
                    throw new NotImplementedException("Software Card Codec's cannot be licensed per site");
                default:
                    throw new NotImplementedException("Unexpected Software Card Codec license/encryption type");
            }
            request.ClassName = $"{src.CodeNameSpace}.{src.ClassName}";
            request.MethodName = methodName;
            return request;
        }

        /// <summary>
        /// Returns null when no method is found; only a ClassNotFound result triggers the single
        /// retry, which overwrites the request's ClassName in place.
        /// </summary>
        private MethodInfo getMethod(CallPointRequest src)
        {
            var method = CustomCodeManager.GetEntryPoint(src);
            if (method.Result == CustomCodeManager.GetEntryPointResult.Results.ClassNotFound)
            {
                src.ClassName = "IXLAVO.Integriti.CustomCardCodec.TestCodec";
                method = CustomCodeManager.GetEntryPoint(src);
            }
            return method.Method;
        }

        /// <summary>
        /// See <see cref="CardDataCodec"/>
        /// </summary>
        /// <param name="format"></param>
        /// <param name="template"></param>
        /// <param name="credential"></param>
        /// <returns></returns>
        public override bool ToCardData(CardFormat format, CardTemplate template, Card credential)
        {
            if (this._toCardData == null)
            {
                return false;
            }
            // Invoked with no instance, so the custom method must be static; Convert.ToBoolean
            // turns a null return into false, and exceptions thrown inside surface wrapped in
            // TargetInvocationException.
            return Convert.ToBoolean(this._toCardData.Invoke(null, new object[] { format, template, credential }));
        }

        /// <summary>
        /// See <see cref="CardDataCodec"/>
        /// </summary>
        /// <param name="format"></param>
        /// <param name="template"></param>
        /// <param name="credential"></param>
        /// <returns></returns>
        public override bool FromCardData(CardFormat format, CardTemplate template, Card credential)
        {
            if (this._fromCardData == null)
            {
                return false;
            }
            return Convert.ToBoolean(this._fromCardData.Invoke(null, new object[] { format, template, credential }));
        }
    }
}
