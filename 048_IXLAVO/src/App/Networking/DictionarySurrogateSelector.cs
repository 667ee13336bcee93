/*
 * Selector that supplies DictionarySurrogate for Dictionary<,>, registered under the open generic
 * type with a default streaming context.
 */
namespace App.Networking {
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    public class DictionarySurrogateSelector : SurrogateSelector {
        public DictionarySurrogateSelector() {
            this.AddSurrogate(typeof(Dictionary<,>), new StreamingContext(), new DictionarySurrogate());
        }
    }
}
