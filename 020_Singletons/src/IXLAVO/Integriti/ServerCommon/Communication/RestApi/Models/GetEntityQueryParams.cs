/*
 * Query-string options for adding and reading entities. Every flag is a boolean that defaults to
 * false when it is not given, so a plain request does not ask for the full object, image data, or
 * omission of default values.
 */
namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models
{
    using Singletons;
    using System;
    using Util.Translation;

    public class AddEntityQueryParams
    {
        [IRDescription("Returns Full Object if set to True.")]
        public bool FullObject { get; set; }
    }

    public class GetEntityQueryParams
    {
        [IRDescription("Returns Full Object if set to True.")]
        public bool FullObject { get; set; }

        [IRDescriptionAttribute("If set to true, image data (Base64 encoded) is included. Otherwise, a reference (a Ref XML element with ID and Type as attributes) to the image is included.")]
        [VersionAttribute(2)]
        public bool IncludeImageData { get; set; }

        [IRDescription("If set to true, properties holding their default values are left out.")]
        public bool OmitDefaults { get; set; }
    }
}
