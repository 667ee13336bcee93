using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.VectorGraphics;
using Newtonsoft.Json;
using System.Drawing;

namespace DesignTools
{
    /// <summary>
    /// A map extra information to tell the client how large the text and alert indcators are
    /// </summary>
    public class SchematicMapFormat : MapFormat
    {
        /// <summary>
        /// A full new element presenter can be given to change how the map be view
        /// </summary>
        [JsonIgnore]
        public ElementPresenterUpdate ElementPresenterItemUpdate { get; set; }

        /// <summary>
        /// The default text style to use when drawing text relative to the map.
        /// </summary>
        [JsonIgnore]
        public Font DefaultTextFont { get; set; }


        /// <summary>
        /// The size to make the alert markers
        /// </summary>
        [JsonIgnore]
        public int? AlertSize { get; set; }
        /// <summary>
        /// A wrapper around the presenter, so a null ElementPresenterItemUpdate means no presenter
        /// change, while a set wrapper can carry a presenter.
        /// </summary>
        public class ElementPresenterUpdate
        {
            /// <summary>
            /// This presenter is never serialized through the map format, because the property
            /// holding this wrapper is JsonIgnore.
            /// </summary>
            public SchematicMapElementPresenter ElementPresenter { get; set; }
        }
    }

}
