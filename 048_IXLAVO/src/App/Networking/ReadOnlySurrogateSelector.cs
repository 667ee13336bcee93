/*
 * Base for selectors with a fixed surrogate set. Subclasses override GetSurrogate to answer their
 * own types and call this base version for everything else, which forwards to the next chained
 * selector or returns null at the chain's end.
 */
namespace App.Networking {
    using System;
    using System.Runtime.Serialization;

    //-----------------------------
    // base surrogate selector with a fixed set of surrogates:
    //   adding or removing surrogates is not supported,
    //   unknown types are passed on to the next selector in the chain.
    internal abstract class ReadOnlySurrogateSelector : SurrogateSelector {
        protected ReadOnlySurrogateSelector() { }
        public override void AddSurrogate(Type type, StreamingContext context, ISerializationSurrogate surrogate) {
            throw new NotSupportedException(StringTable.GetString(5018));
        }
        public override void RemoveSurrogate(Type type, StreamingContext context) {
            throw new NotSupportedException(StringTable.GetString(5141));
        }
        public override ISerializationSurrogate GetSurrogate(Type type, StreamingContext context, out ISurrogateSelector selector) {
            // The selector is reported as this when there is no next selector; otherwise the next
            // selector's call sets it to whichever selector answered.
            selector = this;

            var nextSurrogate = this.GetNextSelector();
            if (nextSurrogate != null) {
                return nextSurrogate.GetSurrogate(type, context, out selector);
            }

            return null;
        }

    }
}
