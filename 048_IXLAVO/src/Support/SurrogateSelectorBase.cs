using System;
using System.Runtime.Serialization;

namespace Support
{
    abstract class SurrogateSelectorBase : System.Runtime.Serialization.SurrogateSelector
    {
        protected SurrogateSelectorBase()
        {
        }
        /// <summary>
        /// The selector holds no surrogates of its own; both adding and removing throw.
        /// </summary>
        public override void AddSurrogate(Type type, StreamingContext context, ISerializationSurrogate surrogate)
        {
            throw new NotSupportedException("The type IXLAVO.RPC.Wire.StreamingContextSurrogateSelector can not hold custom surrogates");
        }
        /// <summary>
        /// Not supported; custom surrogates can not be removed.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="context"></param>
        public override void RemoveSurrogate(Type type, StreamingContext context)
        {
            throw new NotSupportedException("The type IXLAVO.RPC.Wire.StreamingContextSurrogateSelector can not have custom surrogates removed.");
        }
        /// <summary>
        /// This override to the GetSurrogate call asks the next selector, if any; otherwise it returns null because no custom surrogates
        /// can be provided by this class.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="context"></param>
        /// <param name="selector"></param>
        /// <returns></returns>
        public override ISerializationSurrogate GetSurrogate(Type type, StreamingContext context, out ISurrogateSelector selector)
        {
            // adding this so a base selector can return a subclassed version of itself to handle
            // user provided data contexts.
            selector = this;
            // Returns null with selector set to this when no next selector is chained.
            var nextSelector = GetNextSelector();
            if (nextSelector != null)
            {
                return nextSelector.GetSurrogate(type, context, out selector);
            }
            return null;
        }
    }
}
